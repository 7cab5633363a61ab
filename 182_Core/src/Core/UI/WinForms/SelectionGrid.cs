using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;

using Core.Sys;
using Core.UI.Extended;
using Core.Data;
using Core.Data.Estimation;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Win32;

namespace Core.UI.WinForms
{
	public class SelectionGrid : UserControl
	{
		#region Private members
		private const int	RESET_BG_SEARCH_SECONDS = 2;
		private string		_bgSearchText = string.Empty;
		private string		_fixedRowFilter = string.Empty;
		private DateTime	_lastGridKeyPressTime = DateTime.MinValue;
		
		private const int	ALLOWANCE = 4;
		private const int	DRAGTIMEMIN = 250;

		protected DataTable							_dataTable;
		protected SLColumnView					_columnView;
		protected ViewOptionsFlags			_optionFlags;
		protected BehaviorOptionsFlags	_behaviorFlags;
		protected DataView							_dataView;
		protected bool _readOnly;
		private bool  _isReallyDragging;
        protected Dictionary<DataRow, bool>     _savedSelections;
		protected int _dragStartRowIndex = -1;
		protected int _dragEndRowIndex = -1;

		protected int _dragMoveStartIndex = -1;
		protected int _dragMoveEndIndex = -1;

		protected int _dragOverIndex = -1;
		protected int _dragOverOldIndex = -1;

		protected int _dragLastY;
		protected bool	_dragMove = false;
		protected bool	_dragLeave = false;
		protected bool	_dragEnter = false;

		private Timer		_timer = new Timer();
		private DateTime	_lastUpTime = new DateTime(0);
		private DateTime	_mouseDownTime = DateTime.MinValue;
		private bool		_drawRedLineOnDragOver = true;

		private ColumnHeaderSelection _columnHeadSel;
		private ContextMenuType _contextMenuType = ContextMenuType.SameAsHeaderType;
		#endregion

		#region Properties
		public bool AlternateRowBackgroundColors
		{
			set
			{
				ViewStyleHashtable svh = GridControl.Styles;
				ViewStyle oddRow = svh["OddRow"];
				ViewStyle evenRow = svh["EvenRow"];

				if (value)
				{
					oddRow.Options |= StyleOptions.StyleEnabled;
					evenRow.Options |= StyleOptions.StyleEnabled;
				}
				else
				{
					oddRow.Options &= ~StyleOptions.StyleEnabled;
					evenRow.Options &= ~StyleOptions.StyleEnabled;
				}
			}
		}

		public bool CenterColumnHeaderText
		{
			set
			{
				ViewStyle headerPanel = GridControl.Styles["HeaderPanel"];
				headerPanel.HAlignment = value ? HorzAlignment.Center : HorzAlignment.Near;
			}
		}

		public string NoneItemText
		{
			get { return _noneLink.Text; }
			set { _noneLink.Text = value; }
		}

		public bool DragMove
		{
			get { return _dragMove; }
			set { _dragMove = value; }
		}

		public bool DropIn
		{
			get { return _dragEnter; }
			set
			{
				_dragEnter = value;
				// AllowDrop follows DropIn so the grid receives DragOver and DragDrop only when
				// drops are wanted.
				_gridControl.AllowDrop = value;
			}
		}

		public bool DragOut
		{
			get { return _dragLeave; }
			set { _dragLeave = value; }
		}

		public ColumnEditor SearchField
		{
			get { return _searchCed; }
		}

		public GridControl GridControl
		{
			get { return _gridControl; }
		}

		public DataTable DataTable
		{
			get { return _dataTable; }
			set { _dataTable = value; }
		}

		public DataView DataView
		{
			get { return _dataView; }
		}

		public GridView GridView
		{
			get { return _gridView; }
		}

		public DataRow[] GetSelectedRows()
		{
			return GetSelectedRows(false);
		}

		public bool DrawRedLineOnDragOver
		{
			get { return _drawRedLineOnDragOver; }
			set { _drawRedLineOnDragOver = value; }
		}
        
		public DataRow[] GetSelectedRows(bool forDeletion)
		{
			int[] ra = _gridView.GetSelectedRows();

			if (ra == null)
			{
				return new DataRow[0];
			}

			if (!forDeletion)
			{
				// Have to reverse the array otherwise you end up bubbling
				// the selection upwards for each item that you add/remove
				Array.Reverse(ra);
			}

			List<DataRow> rowList = new List<DataRow>(ra.Length);

			// Have to sort the array otherwise you end up bubbing the selection
			// upwards for each item that you add/remove from the control
			Array.Sort(ra);

			foreach (int row in ra)
			{
				// Handles at or past TotalRowCount are dropped. A null result from the view gives
				// an empty array.
				if (_gridView.TotalRowCount > row)
				{
					rowList.Add((DataRow) _gridView.GetDataRow(row));
				}
			}

			DataRow[] rows = rowList.ToArray();

			return rows;
		}

		public SLColumnView ColumnView
		{
			get { return _columnView; }
			set { _columnView = value; }
		}

		/// <summary>
		/// Is internal so that SmartListDoc can get the column view even if its null
		/// </summary>
		/// <returns></returns>
		internal SLColumnView GetColumnView()
		{
			return _columnView;
		}

		public bool AllowFilter
		{
			get {return _searchCed.Visible;}
			set
			{
				_eraseButton.Visible = value;
				_searchCed.Visible = value;
				
				if (value)
				{
					_controlPnl.Visible = true;
				}
				else
				{
					// With filtering off, the panel stays shown only if it was already visible and
					// the combo is in use.
					_controlPnl.Visible = ComboBoxVisible && _controlPnl.Visible;
				}
			}
		}

		public ViewOptionsFlags OptionFlags
		{
			get { return _optionFlags; }
			set
			{
				_optionFlags = value;
				
				// Zero is treated as "not set" and replaced with the default flags.
				if (_optionFlags == 0)
				{
					_optionFlags = (ViewOptionsFlags)12292;
				}

				_gridView.ViewOptions = _optionFlags;
			}
		}

		public override string Text
		{
			get { return _searchCed.UnmaskedText; }
			set { _searchCed.Text = value; }
		}

		public BehaviorOptionsFlags BehaviorFlags
		{
			get { return _behaviorFlags; }
			set
			{
				_behaviorFlags = value;
				
				if (_behaviorFlags == 0)
				{
					_behaviorFlags = (BehaviorOptionsFlags)132420;
				}

				// DragMove must already be set when BehaviorFlags is assigned for this bit to be
				// removed.
				if (_dragMove)
				{
					_behaviorFlags &= ~(BehaviorOptionsFlags)131072;
				}

				_gridView.BehaviorOptions = _behaviorFlags;
			}
		}

		private bool _dontAllowHeaderMenu = false;
		public bool DontAllowHeaderMenu
		{
			get { return _dontAllowHeaderMenu; }
			set { _dontAllowHeaderMenu = value; }
		}

		[System.ComponentModel.DefaultValue(ContextMenuType.SameAsHeaderType)]
		public ContextMenuType ContextMenuType
		{
			get { return _contextMenuType; }
			set { _contextMenuType = value; }
		}

		public ColumnHeaderSelection ColumnHeadSel
		{
			get { return _columnHeadSel; }
			set { _columnHeadSel = value; }
		}

		public ComboBox ComboBox { get; private set; }
		
		public bool ComboBoxVisible
		{
			// This reports the item count rather than Visible. A list with only one item counts as
			// not visible.
			get { return ComboBox.Items.Count > 1; }
			set
			{
				if (value)
				{
					ComboBox.Visible = true;
					ComboBox.Location = new System.Drawing.Point(GridControl.Width - ComboBox.Width, 0);
					// The search box fills the space left of the combo. This leaves 11 pixels
					// besides the erase button's width.
					_searchCed.Width = ComboBox.Left - 11 - _eraseButton.Width;
					
					if (!_controlPnl.Visible)
					{
						_controlPnl.Show();
					}
				}
				else
				{
					ComboBox.Visible = false;
					_searchCed.Width = GridControl.Width - _eraseButton.Width;

					if (!AllowFilter && _controlPnl.Visible)
					{
						_controlPnl.Hide();
					}
				}
			}
		}

		public object ComboBoxSelectedValue
		{
			get { return ComboBox.SelectedValue; }
			set { ComboBox.SelectedValue = value; }
		}

		public bool UseNoneLink
		{
			set
			{
				if (value && !_noneLink.Visible)
				{
					// The panel grows by the link height plus ALLOWANCE and shrinks by the same
					// amount. The Visible checks stop repeated sets from resizing the panel twice.
					_controlPnl.Height = _controlPnl.Height
						+ _noneLink.Height + ALLOWANCE;
						
					_noneLink.Visible = true;
				}
				else if (_noneLink.Visible && !value)
				{
					_controlPnl.Height = _controlPnl.Height
						- (_noneLink.Height + ALLOWANCE);
						
					_noneLink.Visible = false;
				}
			}
		}

		/// <summary>
		/// This view doc contains the default view of this control that will
		/// be used if you right click on a grid header and then restore defaults.
		/// </summary>
		public ViewDoc OriginalState
		{
			get { return _originalState; }
			set {_originalState = value;}
		}

		/// <summary>
		/// This view doc contains the view settings used to override the original state.
		/// Generally users will not have to care about this structure since its updated
		/// when they call the load method
		/// </summary>
		public ViewDoc SavedState
		{
			get { return _savedState; }
			set
			{
				_savedState = value;
				ResetSavedStateIfNeeded();
			}
		}

		public bool SortOnFirstVisibleColumn { get; set; }

		#endregion
		#region Events
		public event EventHandler ComboBoxSelectionChangeCommitted;
		public event EventHandler ComboBoxSelectedIndexChanged;
		public event EventHandler NoneLinkClicked;
		public event EventHandler HeaderContextMenuStripOpened;
		public event ToolStripDropDownClosedEventHandler HeaderContextMenuStripClosed;
		public event CustomColorCellEventHandler CustomColorCell;
		public event GridDefaultsRestoredEventHandler GridDefaultsRestored;
		public event DrawNullCellEventHandler DrawNullCell;
		public event DragMoveItemEventHandler DragMoveItem;
		public event DragLeaveItemEventHandler DragLeaveItem;
		public event DragOverItemEventHandler DragOverItem;
		public event DragDropItemEventHandler DragDropItem;
		public event PreDragMoveEventHander PreDragMove;
		/// <summary>
		/// This event only gets fired when the user double clicks on a item in the
		/// grid view.  If they double click on the header its not fired.  In addition
		/// there are some checks to make sure that if they double click and then
		/// move the mouse a bit within the double click time an event doesn't get
		/// fired.
		/// </summary>
		public event MouseEventHandler ItemActivated;
		public event CellInfoEventHandler CellClicked;
		public event CellInfoEventHandler MouseMovedCellInfo;
		#endregion

        public void HookColumnHeaderEvent(ColumnHeaderEventHandler handler)
        {
            ColumnHeaderAct += handler;
        }
		#region constructors
		public SelectionGrid(ColumnHeaderSelection columnHeadSel)
		{
			InitializeComponent();
			_columnHeadSel = columnHeadSel;
			if (columnHeadSel != ColumnHeaderSelection.UseDefault)
			{
				GridHeaderContextMenuStrip = new ContextMenuStrip();
			}
			else
			{
				_gridContextMenu = new ContextMenu();
			}
			_timer.Tick += _timer_Tick;

			_searchCed.MaskType = MaskType.SaneString;
			_searchCed.Mask = "500c";
			// Re-route contextmenu assignment to contextmenustrip
			this.ContextMenuChanged += SelectionGrid_ContextMenuChanged;
		}
		#endregion
		#region destructors
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are detached and child controls disposed here. This avoids relying on
				// finalization to release them.
				ColumnHeaderAct = null;
				
				// Explode out all the SelectionGrid's children so we don't have
				// to rely on the GC to clean up our kids.
				if (_searchCed != null)
				{
					_searchCed.AfterPaste -= _searchCed_AfterPaste;
					_searchCed.KeyDown -= _searchCed_KeyDown;
					_searchCed.KeyPress -= _searchCed_KeyPress;
					
					_searchCed.Dispose();
					_searchCed = null;
				}
				
				if (_eraseButton != null)
				{
					_eraseButton.Click -= _eraseButton_Click;
					_eraseButton.Dispose();
					_eraseButton = null;
				}

				CleanUpContextMenuStrip();

				if (GridHeaderContextMenuStrip != null)
				{
					GridHeaderContextMenuStrip.Dispose();
				}

				CleanUpContextMenu();
				
				if (_gridContextMenu != null)
				{
					_gridContextMenu.Dispose();
				}

				this.ContextMenuChanged -= SelectionGrid_ContextMenuChanged;
				
				if (_contextMenu != null)
				{
					_contextMenu.Dispose();
					_contextMenu = null;
				}
				
				if (_timer != null)
				{
					_timer.Tick -= _timer_Tick;
					_timer.Dispose();
					_timer = null;
				}
				
				if (_noneLink != null)
				{
					_noneLink.LinkClicked -= _noneLink_LinkClicked;
				}

				if (ComboBox != null)
				{
					ComboBox.SelectionChangeCommitted -= _comboBox_SelectionChangeCommitted;
					ComboBox.SelectedIndexChanged -= _comboBox_SelectedIndexChanged;
				}
				
				if (_gridView != null)
				{
					_gridView.CustomDrawCell -= _gridView_CustomDrawCell;
					_gridView.PopulateNullCell -= _gridView_PopulateNullCell;
					_gridView.StartSorting -= _gridView_StartSorting;
					_gridView.EndSorting -= _gridView_EndSorting;
					_gridView.FocusedRowChanged -= _gridView_FocusedRowChanged;
					_gridView.FocusedColumnChanged -= _gridView_FocusedColumnChanged;
					_gridView.MouseUp -= _gridView_MouseUp;
					_gridView.InvalidValueException -= _gridView_InvalidValueException;
				}
				
				if (_gridControl != null)
				{
					_gridControl.ProcessGridKey -= _gridControl_ProcessGridKey;
					_gridControl.SizeChanged -= _gridControl_SizeChanged;
					_gridControl.Enter -= _gridControl_Enter;
					_gridControl.KeyDown -= _gridControl_KeyDown;
					_gridControl.KeyUp -= _gridControl_KeyUp;
					_gridControl.Leave -= _gridControl_Leave;
					_gridControl.MouseDown -= _gridControl_MouseDown;
					_gridControl.MouseLeave -= _gridControl_MouseLeave;
					_gridControl.MouseMove -= _gridControl_MouseMove;
					_gridControl.MouseUp -= _gridControl_MouseUp;
					_gridControl.DragOver -= _gridControl_DragOver;
					_gridControl.DragDrop -= _gridControl_DragDrop;
				}
				
				_originalState = null;
				_savedState = null;
			}

			base.Dispose(disposing);
		}
		#endregion

		#region Methods
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionGrid));
			this._gridControl = new DevExpress.XtraGrid.GridControl();
			this.persistentRepository1 = new DevExpress.XtraEditors.Repository.PersistentRepository();
			this._repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this._repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._searchCed = new Core.UI.ColumnEditor();
			this.ComboBox = new System.Windows.Forms.ComboBox();
			this._controlPnl = new System.Windows.Forms.Panel();
			this._eraseButton = new Core.UI.ThemableButton();
			this._noneLink = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
			this._controlPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _gridControl
			// 
			this._gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._gridControl.EditorsRepository = this.persistentRepository1;
			this._gridControl.Location = new System.Drawing.Point(0, 24);
			this._gridControl.MainView = this._gridView;
			this._gridControl.Name = "_gridControl";
			this._gridControl.Size = new System.Drawing.Size(272, 240);
			this._gridControl.Styles.AddReplace("EvenRow", new DevExpress.Utils.ViewStyle("EvenRow", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.InactiveCaption, System.Drawing.SystemColors.WindowText));
			this._gridControl.Styles.AddReplace("Right", new DevExpress.Utils.ViewStyle("Right", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "Row", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._gridControl.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseImage))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._gridControl.Styles.AddReplace("OddRow", new DevExpress.Utils.ViewStyle("OddRow", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.WindowText));
			this._gridControl.Styles.AddReplace("Center", new DevExpress.Utils.ViewStyle("Center", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "Row", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._gridControl.Styles.AddReplace("WordWrap", new DevExpress.Utils.ViewStyle("WordWrap", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "Column", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseWordWrap))), true, true, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._gridControl.TabIndex = 4;
			this._gridControl.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this._gridControl_ProcessGridKey);
			this._gridControl.SizeChanged += new System.EventHandler(this._gridControl_SizeChanged);
			this._gridControl.Enter += new System.EventHandler(this._gridControl_Enter);
			this._gridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this._gridControl_KeyDown);
			this._gridControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this._gridControl_KeyUp);
			this._gridControl.Leave += new System.EventHandler(this._gridControl_Leave);
			this._gridControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this._gridControl_MouseDown);
			this._gridControl.MouseLeave += new System.EventHandler(this._gridControl_MouseLeave);
			this._gridControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this._gridControl_MouseMove);
			this._gridControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this._gridControl_MouseUp);
			this._gridControl.DragOver += new System.Windows.Forms.DragEventHandler(this._gridControl_DragOver);
			this._gridControl.DragDrop += new System.Windows.Forms.DragEventHandler(this._gridControl_DragDrop);
			// 
			// persistentRepository1
			// 
			this.persistentRepository1.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemCheckEdit,
            this._repositoryItemTextEdit});
			// 
			// _repositoryItemCheckEdit
			// 
			this._repositoryItemCheckEdit.Name = "_repositoryItemCheckEdit";
			this._repositoryItemCheckEdit.Properties.AllowFocused = false;
			this._repositoryItemCheckEdit.Properties.AutoHeight = false;
			this._repositoryItemCheckEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._repositoryItemCheckEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
			this._repositoryItemCheckEdit.Properties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(16));
			this._repositoryItemCheckEdit.Properties.PictureChecked = ((System.Drawing.Image)(resources.GetObject("_repositoryItemCheckEdit.Properties.PictureChecked")));
			this._repositoryItemCheckEdit.Properties.PictureGrayed = ((System.Drawing.Image)(resources.GetObject("_repositoryItemCheckEdit.Properties.PictureGrayed")));
			this._repositoryItemCheckEdit.Properties.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("_repositoryItemCheckEdit.Properties.PictureUnchecked")));
			this._repositoryItemCheckEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			// 
			// _repositoryItemTextEdit
			// 
			this._repositoryItemTextEdit.Name = "_repositoryItemTextEdit";
			this._repositoryItemTextEdit.Properties.AllowFocused = false;
			this._repositoryItemTextEdit.Properties.AutoHeight = false;
			this._repositoryItemTextEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._repositoryItemTextEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseWordWrap) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			// 
			// _gridView
			// 
			this._gridView.DefaultEdit = this._repositoryItemTextEdit;
			this._gridView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._gridView.FocusRectStyle = ((DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle)(1));
			this._gridView.MenuOptions = 0;
			this._gridView.Name = "_gridView";
			this._gridView.SelectionAnchorRowHandle = -999999;
			this._gridView.VertScrollTipFieldName = null;
			this._gridView.ViewOptions = 0;
			this._gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this._gridView_CustomDrawCell);
			this._gridView.PopulateNullCell += new DevExpress.XtraGrid.Views.Grid.PopulateNullCellEventHandler(this._gridView_PopulateNullCell);
			this._gridView.StartSorting += new System.EventHandler(this._gridView_StartSorting);
			this._gridView.EndSorting += new System.EventHandler(this._gridView_EndSorting);
			this._gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._gridView_FocusedRowChanged);
			this._gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._gridView_FocusedColumnChanged);
			this._gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this._gridView_MouseUp);
			this._gridView.InvalidValueException += new DevExpress.XtraGrid.Views.Base.InvalidValueExceptionEventHandler(this._gridView_InvalidValueException);
			// 
			// _searchCed
			// 
			this._searchCed.HideSelection = false;
			this._searchCed.Location = new System.Drawing.Point(21, 0);
			this._searchCed.Name = "_searchCed";
			this._searchCed.Size = new System.Drawing.Size(123, 21);
			this._searchCed.TabIndex = 1;
			this._searchCed.AfterPaste += new System.EventHandler(this._searchCed_AfterPaste);
			this._searchCed.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._searchCed_KeyPress);
			this._searchCed.KeyDown += new System.Windows.Forms.KeyEventHandler(this._searchCed_KeyDown);
			this._searchCed.KeyUp += new System.Windows.Forms.KeyEventHandler(this._searchCed_KeyUp);
			// 
			// ComboBox
			// 
			this.ComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBox.Location = new System.Drawing.Point(131, 0);
			this.ComboBox.Name = "ComboBox";
			this.ComboBox.Size = new System.Drawing.Size(141, 21);
			this.ComboBox.TabIndex = 2;
			this.ComboBox.SelectionChangeCommitted += new System.EventHandler(this._comboBox_SelectionChangeCommitted);
			this.ComboBox.SelectedIndexChanged += new System.EventHandler(this._comboBox_SelectedIndexChanged);
			// 
			// _controlPnl
			// 
			this._controlPnl.Controls.Add(this._eraseButton);
			this._controlPnl.Controls.Add(this.ComboBox);
			this._controlPnl.Controls.Add(this._searchCed);
			this._controlPnl.Controls.Add(this._noneLink);
			this._controlPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this._controlPnl.Location = new System.Drawing.Point(0, 0);
			this._controlPnl.Name = "_controlPnl";
			this._controlPnl.Size = new System.Drawing.Size(272, 24);
			this._controlPnl.TabIndex = 5;
			// 
			// _eraseButton
			// 
			this._eraseButton.BackColor = System.Drawing.SystemColors.Control;
			this._eraseButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._eraseButton.Image = ((System.Drawing.Image)(resources.GetObject("_eraseButton.Image")));
			this._eraseButton.ImageScale = true;
			this._eraseButton.Location = new System.Drawing.Point(0, 0);
			this._eraseButton.Name = "_eraseButton";
			this._eraseButton.Size = new System.Drawing.Size(21, 21);
			this._eraseButton.TabIndex = 0;
			this._eraseButton.Click += new System.EventHandler(this._eraseButton_Click);
			// 
			// _noneLink
			// 
			this._noneLink.Location = new System.Drawing.Point(1, 26);
			this._noneLink.Name = "_noneLink";
			this._noneLink.Size = new System.Drawing.Size(48, 16);
			this._noneLink.TabIndex = 3;
			this._noneLink.Visible = false;
			this._noneLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._noneLink_LinkClicked);
			// 
			// SelectionGrid
			// 
			this.Controls.Add(this._gridControl);
			this.Controls.Add(this._controlPnl);
			this.Name = "SelectionGrid";
			this.Size = new System.Drawing.Size(272, 264);
			((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
			this._controlPnl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Method that returns the grid view for the purposes of exporting 
		/// the grid data to some other format. The grid view returned gets 
		/// rid bound columns that are not to be exported.
		/// </summary>
		/// <returns></returns>
		internal DevExpress.XtraGrid.Views.Grid.GridView CreateExportGridView()
		{
			// Fill in the "Ignore" column since we want this reflect in the exported
			// file.
			if (this._columnView != null)
			{
				foreach (SLColumnInfo columnInfo in this._columnView.ColumnInfos)
				{
					if (this.DoesColumnContainStyle(columnInfo, ColumnStyleEnum.IgnoreExport))
					{
						foreach (DevExpress.XtraGrid.Columns.GridColumn gridColumn in this._gridView.Columns)
						{
							if (gridColumn.FieldName == columnInfo.FieldName)
							{
								gridColumn.VisibleIndex = -1;
								break;
							}
						}
					}
				}
			}

			return this._gridView;
		}

		private void SetContextMenuStrip()
		{
			if (GridHeaderContextMenuStrip == null)
			{
				GridHeaderContextMenuStrip = new ContextMenuStrip();
			}

			CleanUpContextMenuStrip();
			ToolStripItemCollection menuItems = GridHeaderContextMenuStrip.Items;
			ToolStripItem[] oldItems = new ToolStripItem[menuItems.Count];
			menuItems.CopyTo(oldItems, 0);
			menuItems.Clear();
			foreach (ToolStripItem oldItem in oldItems)
			{
				oldItem.Dispose();
			}

			/* Restore column defaults */
			RestoreColumnDefaultsMenuItem = new ToolStripMenuItem(RS.CUI_RESTORE_COL_DEF);

			/* Hide column */
			HideColumnMenuItem = new ToolStripMenuItem(RS.CUI_HIDE_COL);

			/* Show all columns */
			ShowAllColumnsMenuItem = new ToolStripMenuItem(RS.CUI_SHOW_ALL_COL);
			menuItems.Add(RestoreColumnDefaultsMenuItem);
			menuItems.Add(new ToolStripSeparator());
			menuItems.Add(HideColumnMenuItem);
			menuItems.Add(new ToolStripSeparator());
			menuItems.Add(ShowAllColumnsMenuItem);

			// Add Event Triggers
			RestoreColumnDefaultsMenuItem.Click += RestoreColumnDefaultsMenuItem_Click;
			HideColumnMenuItem.Click += HideColumnMenuItem_Click;
			ShowAllColumnsMenuItem.Click += ShowAllColumnsMenuItem_Click;

			GridHeaderContextMenuStrip.Opened += _gridContextMenuStrip_Opened;
			GridHeaderContextMenuStrip.Closed += _gridContextMenuStrip_Closed;

			bool addSeparator = false;

			foreach (GridColumn gridColumn in GridView.Columns)
			{
				string colDisplayName = gridColumn.Caption;

				if (gridColumn.VisibleIndex == -1 && !gridColumn.Caption.StartsWith("AlwaysHidden"))
				{
					MenuStripItemWithTag addMenuItem = new MenuStripItemWithTag(gridColumn.Name, RS.CUI_SHOW_COL(colDisplayName));
					menuItems.Add(addMenuItem);
					addMenuItem.Click += _showColTSMenuItem_Click;
					addSeparator = true;
				}
			}

			ShowAllColumnsMenuItem.Enabled = addSeparator;
		}

		private void CleanUpContextMenuStrip()
		{
			if (RestoreColumnDefaultsMenuItem != null)
			{
				RestoreColumnDefaultsMenuItem.Click -= RestoreColumnDefaultsMenuItem_Click;
			}

			if (HideColumnMenuItem != null)
			{
				HideColumnMenuItem.Click -= HideColumnMenuItem_Click;
			}

			if (ShowAllColumnsMenuItem != null)
			{
				ShowAllColumnsMenuItem.Click -= ShowAllColumnsMenuItem_Click;
			}

			if (GridHeaderContextMenuStrip != null)
			{
				GridHeaderContextMenuStrip.Opened -= _gridContextMenuStrip_Opened;
				GridHeaderContextMenuStrip.Closed -= _gridContextMenuStrip_Closed;
				ToolStripItemCollection menuItems = GridHeaderContextMenuStrip.Items;

				foreach (object item in menuItems)
				{
					MenuStripItemWithTag menuItem = item as MenuStripItemWithTag;
					if (menuItem != null)
					{
						menuItem.Click -= _showColTSMenuItem_Click;
					}
				}
			}
		}

		private void SetContextMenu()
		{
			System.Windows.Forms.Menu.MenuItemCollection menuItems = _gridContextMenu.MenuItems;
			menuItems.Clear();

			/* Restore column defaults */
			_restColDefMenuItem = new MenuItem(RS.CUI_RESTORE_COL_DEF);

			/* Hide column */
			_hideColMenuItem = new MenuItem(RS.CUI_HIDE_COL);

			/* Show all columns */
			_showAllColMenuItem = new MenuItem(RS.CUI_SHOW_ALL_COL);
			menuItems.Add(_restColDefMenuItem);
			menuItems.Add("-");
			menuItems.Add(_hideColMenuItem);
			menuItems.Add("-");
			menuItems.Add(_showAllColMenuItem);

			// Add Event Triggers
			_restColDefMenuItem.Click += _restColDefMenuItem_Click;
			_hideColMenuItem.Click += _hideColMenuItem_Click;
			_showAllColMenuItem.Click += _showAllColMenuItem_Click;
			_gridContextMenu.Popup += _gridContextMenu_Popup;

			bool addSep = false;

			foreach (GridColumn gridColumn in GridView.Columns)
			{
				string colDisplayName = gridColumn.Caption;

				if (gridColumn.VisibleIndex == -1 && !gridColumn.Caption.StartsWith("AlwaysHidden"))
				{
					MenuItemWithTag addMenuItem = new MenuItemWithTag(gridColumn.Name, RS.CUI_SHOW_COL(colDisplayName));
					menuItems.Add(addMenuItem);
					addMenuItem.Click += _showColMenuItem_Click;
					addSep = true;
				}
			}

			_showAllColMenuItem.Enabled = addSep;
		}

		private void CleanUpContextMenu()
		{
			if (_restColDefMenuItem != null)
			{
				_restColDefMenuItem.Click -= _restColDefMenuItem_Click;
			}

			if (_hideColMenuItem != null)
			{
				_hideColMenuItem.Click -= _hideColMenuItem_Click;
			}

			if (_showAllColMenuItem != null)
			{
				_showAllColMenuItem.Click -= _showAllColMenuItem_Click;
			}

			if (_gridContextMenu != null)
			{
				_gridContextMenu.Popup -= _gridContextMenu_Popup;
				System.Windows.Forms.Menu.MenuItemCollection menuItems = _gridContextMenu.MenuItems;

				foreach (object item in menuItems)
				{
					MenuItemWithTag menuItem = item as MenuItemWithTag;
					if (menuItem != null)
					{
						menuItem.Click -= _showColMenuItem_Click;
					}
				}
			}
		}


		/// <summary>
		/// Retreive the column display position for the given column. 
		/// </summary>
		/// 
		/// <param name="colNum">
		/// Column number for a set of grid columns
		/// </param>
		/// 
		/// <returns>
		/// Zero based visible index of column on grid (!= colNum if hidden
		/// columns precede column)
		/// </returns>
		private int GetVisibleIndex(int colNum)
		{
			int colCnt = GridView.Columns.Count;
			int visibleIndex = 0;

			for (int colIndex = 0; colIndex < colCnt; ++colIndex)
			{
				GridColumn column = GridView.Columns[colIndex];

				if (colNum == colIndex)
				{
					// A hidden column gets the number of visible columns before it, which is the
					// slot it takes when shown. For example, with visible, hidden, visible, column
					// 1 gets 1.
					if (column.VisibleIndex == -1) // hidden ?
					{
						return visibleIndex;
					}
					else
					{
						return column.VisibleIndex;
					}
				}
				else if (column.VisibleIndex != -1)
				{
					++visibleIndex;
				}
			}

			return -1; // not found
		}

		public ViewDoc GetView()
		{
			// Prefer _savedState
			ViewDoc current = CreateViewDoc();
			ViewDoc savedState = SavedState;

			// The saved state is returned only when no current layout can be built.
			if (current == null && savedState != null)
			{
				return savedState;
			}
			else
			{
				return current;
			}
		}

		private ViewDoc CreateViewDoc()
		{
			// A doc is built only when the grid has columns and their count matches ColumnInfos,
			// because ColNum is used as an index into ColumnInfos. In every other case the result
			// is null.
			if (GridView.Columns.Count > 0 && _columnView.ColumnInfos.Count == GridView.Columns.Count)
			{
				// state
				ViewDoc vd = new ViewDoc();
				
				// columns
				GridColumns cols = GridView.Columns;
				int numCols = cols.Count;
				for (int i = 0; i < numCols; ++i)
				{
					GridColumn gridColumn = GridView.Columns[i];
					ColumnDoc doc = new ColumnDoc
					                                        	{
					                                        		ColNum = i,
					                                        		VisibleIndex = gridColumn.VisibleIndex,
					                                        		Width = gridColumn.Width,
					                                        		SortIndex = gridColumn.SortIndex,
					                                        		Hidden = gridColumn.Caption.StartsWith("AlwaysHidden")
					                                        	};
					doc.NoneStandard = this.DoesColumnContainStyle(this._columnView.ColumnInfos[doc.ColNum], ColumnStyleEnum.NoneStandard);
					if (doc.NoneStandard)
					{
						doc.FieldName = gridColumn.FieldName;
						doc.DisplayName = gridColumn.FieldName;
					}
					switch (GridView.Columns[i].SortOrder)
					{
						case DevExpress.XtraGrid.ColumnSortOrder.Ascending:
							doc.SortOrder = (int)ColumnsDoc.SortDirectionEnum.Ascending;
							break;
						case DevExpress.XtraGrid.ColumnSortOrder.Descending:
							doc.SortOrder = (int)ColumnsDoc.SortDirectionEnum.Descending;
							break;
						case DevExpress.XtraGrid.ColumnSortOrder.None:
							doc.SortOrder = (int)ColumnsDoc.SortDirectionEnum.None;
							break;
					}
					vd.Columns.Add(doc);
				}
					
				return vd;
			}
			else
			{
				return null;
			}
		}

		private void AddColumn(ColumnDoc cd)
		{
			// This is used only for saved columns with no ColumnInfo. Caption, width, position and
			// sort all come from the saved doc.
			GridColumn gc = _gridView.Columns.Add(cd.FieldName);
            gc.Caption = cd.DisplayName;
			gc.Width = cd.Width;
			gc.VisibleIndex = cd.VisibleIndex;
			gc.SortIndex = cd.SortIndex;
			switch ((ColumnsDoc.SortDirectionEnum)cd.SortOrder)
			{
				case ColumnsDoc.SortDirectionEnum.Ascending:
					gc.SortOrder = ColumnSortOrder.Ascending;
					break;
				case ColumnsDoc.SortDirectionEnum.Descending:
					gc.SortOrder = ColumnSortOrder.Descending;
					break;
				case ColumnsDoc.SortDirectionEnum.None:
					gc.SortOrder = ColumnSortOrder.None;
					break;
			}
		}
		
		public bool ExtraColumnSettingExist(ICoreState coreState, SmartListIDEnum slID)
		{
			if (GridView.Columns.Count > 0)
			{
				ColumnsDoc savedColumns = null;

				if (SavedState != null)
				{
					savedColumns = SavedState.Columns;
				}
				else if (SavedState == null 
					&& slID != SmartListIDEnum.EmbeddedInOtherFormDontSaveStateID 
					&& slID != SmartListIDEnum.StateNotSavedID
					&& coreState != null)
				{
					SmartListDoc smartList;
					coreState.SmartListsDoc.GetFromID((int)slID, out smartList);
					// Setting SavedState through the property runs ResetSavedStateIfNeeded on the
					// loaded view.
					SavedState = smartList.View;
					savedColumns = SavedState.Columns;
				}

				// The result is true only when the saved layout has more columns than the grid
				// currently has.
				if (savedColumns != null && savedColumns.Count > GridView.Columns.Count)
				{
					return true;
				}
			}

			return false;
		}

		public void ResetSavedStateIfNeeded()
		{
			if (_savedState != null && _originalState != null)
			{
				ColumnDoc cd;
				ColumnsDoc savedCols = _savedState.Columns;
				int nonNoneStandardSavedCols = 0;

				if (savedCols.GetFirst(out cd))
				{
					do
					{
						if (!cd.NoneStandard)
							++nonNoneStandardSavedCols;
					} while (savedCols.GetNext(ref cd));
				}

				ColumnsDoc origCols = _originalState.Columns;
				int nonNoneStandardOrigCols = 0;

				if (origCols.GetFirst(out cd))
				{
					do
					{
						if (!cd.NoneStandard)
							++nonNoneStandardOrigCols;
					} while (origCols.GetNext(ref cd));
				}

				// Only columns not marked NoneStandard are counted. If the saved layout has more
				// of them than the original, it is replaced by the original. For example, 5 saved
				// against 4 original means the original is used.
				if (nonNoneStandardSavedCols > nonNoneStandardOrigCols)
				{
					_savedState = _originalState;
				}
			}
		}

		/// <summary>
		/// Restore grid setting based on saved state or coreState settings
		/// </summary>
		public void RestoreGridViewSettings()
		{
			GridColumns columns = this.GridView.Columns;
			if (this.SavedState != null && columns.Count > 0)
			{
				ColumnsDoc cols = this.SavedState.Columns;

				// Restore column settings
				if (cols.Count >= columns.Count)
				{
					ColumnDoc cd;
					if (cols.GetFirst(out cd))
					{
						// Sorting changes row handles. Selections are saved by DataRow before the
						// sort and reapplied by DataRow after EndSort, so the same records stay
						// selected.
						SaveSelections();

						this._gridView.BeginSort();
						try
						{
							this._gridView.ClearSorting();

							int hiddenColCnt = 0;
							do
							{
										// A saved column whose ColNum is past the current grid
										// columns is added from the saved doc itself. Any other
										// saved column updates the existing grid column at that
										// position.
										if (cd.ColNum > columns.Count - 1)
										{
											this.AddColumn(cd);
										}
										else
										{
											GridColumn gridColumn = columns[cd.ColNum];
											gridColumn.Width = cd.Width;
											bool alwaysHidden = this.DoesColumnContainStyle(gridColumn.FieldName, ColumnStyleEnum.AlwaysHidden);

											// The saved Hidden flag is compared with the column's
											// current AlwaysHidden style. When they agree and the
											// column may be shown, its saved position is shifted
											// right by hiddenColCnt. For example, with
											// hiddenColCnt 1 a saved VisibleIndex of 3 becomes 4.
											if (cd.Hidden == alwaysHidden)
											{
												if (!alwaysHidden)
												{
													gridColumn.VisibleIndex = cd.VisibleIndex + hiddenColCnt;
												}
											}
											else if (gridColumn.VisibleIndex >= 0)
											{
												// The saved Hidden flag and the current style
												// disagree while the column is still showing. Each
												// such column pushes every later restored position
												// one place to the right.
												++hiddenColCnt;	// hidden
											}

											gridColumn.SortIndex = cd.SortIndex;

											switch ((ColumnsDoc.SortDirectionEnum)cd.SortOrder)
											{
												case ColumnsDoc.SortDirectionEnum.Ascending:
													gridColumn.SortOrder = ColumnSortOrder.Ascending;
													break;
												case ColumnsDoc.SortDirectionEnum.Descending:
													gridColumn.SortOrder = ColumnSortOrder.Descending;
													break;
												case ColumnsDoc.SortDirectionEnum.None:
													gridColumn.SortOrder = ColumnSortOrder.None;
													break;
											}
										}
							}
							while (cols.GetNext(ref cd));
						}
						finally
						{
							this._gridView.EndSort();
						}

						this.RestoreSelections();
					}
				}
			}
		}

		/// <summary>
		/// Resets _dragStartRowIndex to -1, This should be used when the user has
		/// realeased the mouse button while over the control.  This way if the
		/// control is drag enabled and the user then put the mouse back down over
		/// it it won't be trying to drag, only to reselect text.
		/// </summary>
		public void ResetDragStartRowIndex()
		{
			_dragStartRowIndex = -1;
		}
		/// <summary>
		/// Handy convenience function that set both selected and focused rows
		/// at the same time
		/// </summary>
		/// <param name="rowHandle">Row to select and focus.</param>
		private void SetSelectedAndFocusedRow(int rowHandle)
		{
			_gridView.SelectRow(rowHandle);
			_gridView.FocusedRowHandle = rowHandle;
		}

		/// <summary>
		/// Saves the current selections of the grid.  These selections can then
		/// be restored by calling RestoreSelections(), useful in LoadDataTable if
		/// you've locked down the grid sorting.
		/// </summary>
		public void SaveSelections()
		{
			// The field stays null when nothing is selected, so RestoreSelections does nothing in
			// that case.
			_savedSelections = null;
			int[] selectedRows = _gridView.GetSelectedRows();

			if (selectedRows != null)
			{
				_savedSelections = new Dictionary<DataRow, bool>();
				foreach (int selectedRow in selectedRows)
				{
					// Each value records whether that row held the focus. RestoreSelections uses
					// it to put the focus back.
					_savedSelections.Add((DataRow)_gridView.GetDataRow(selectedRow),
						(selectedRow == _gridView.FocusedRowHandle));
				}
			}
		}

		/// <summary>
		/// Restores grid selections saved by SaveSelections(), useful in LoadDataTable if
		/// you've locked down the grid sorting.
		/// </summary>
		public void RestoreSelections()
		{
			if (this._savedSelections != null)
			{
				_gridView.BeginSelection();
				try
				{
					_gridView.ClearSelection();

					// restore selection
					for (int i = 0; i < _gridView.RowCount; i++)
					{
						DataRow dr = _gridView.GetDataRow(i);
						bool focused;

						if (this._savedSelections.TryGetValue(dr, out focused))
						{
							_gridView.SelectRow(i);

							if (focused)
							{
								_gridView.FocusedRowHandle = i;
							}
						}
					}
				}
				finally
				{
					_gridView.EndSelection();
				}

				this._savedSelections = null;
			}
		}

		public void SetReadOnly(bool readOnly)
		{
			GridView.BeginUpdate();
			this._readOnly = readOnly;

			ViewStyleHashtable styles = GridControl.Styles;

			// Hijack this unused style to look like it does when it has focus
			ViewStyle hideSel = styles["HideSelectionRow"];
			hideSel.BackColor = System.Drawing.SystemColors.Highlight;
			hideSel.ForeColor = System.Drawing.SystemColors.HighlightText;

			// Set background colors
			styles["FocusedCell"].Options = 0;
			Color color = readOnly
				? System.Drawing.SystemColors.Control
				: System.Drawing.SystemColors.Window; 
			styles["Preview"].BackColor = color;
			styles["Empty"].BackColor = color;
			styles["Row"].BackColor = color;
			styles["Right"].BackColor = color;
			GridView.EndUpdate();
		}

		public void ClearRows()
		{
			if (_dataView != null)
			{
				_dataView.Table.Rows.Clear();
			}
		}

		public void InitGridColumns()
		{
			// fill key fields chain for sorting
			StringBuilder sortStr = new StringBuilder(1024);
			int sortCnt = 0;
			if (_columnView.KeyFields != null && _columnView.KeyFields.Length > 0)
			{
				foreach (string keyField in _columnView.KeyFields)
				{
					// A null entry ends the key field list. When SortOnFirstVisibleColumn is set,
					// AlwaysHidden key fields are skipped.
					if (keyField == null)
					{
						break;
					}
				    
                    if (SortOnFirstVisibleColumn && DoesColumnContainStyle(keyField, ColumnStyleEnum.AlwaysHidden))
                    {
                        continue;
                    }
                    
					if (sortCnt != 0)
					{
						sortStr.Append(",");
					}
					sortStr.Append(keyField);
					sortCnt += 1;
				}
			}

			int visibleIndex = 0;
			GridView.Columns.Clear();
			if (_columnView != null)
			{
				foreach (SLColumnInfo columnInfo in _columnView.ColumnInfos)
				{
					AddColumn(columnInfo, visibleIndex++);
				}
			}

			SetSortColumns(sortCnt, sortStr);
		}

		public void LoadDataTable()
		{
            // Assigning the fields back to the properties reapplies the defaults and the DragMove
            // adjustment to the view.
            OptionFlags = _optionFlags;
			BehaviorFlags = _behaviorFlags;

			if (_dataTable != null)
			{
				GridView.BeginUpdate();
				
				if (_columnHeadSel != ColumnHeaderSelection.UseColumnChecks 
					&& SavedState == null)
				{
					// The layout is captured before the columns are cleared and rebuilt below.
					SavedState = GetView();
				}

				// reset data
				ResetData();
				
				// fill row filtering chain
				StringBuilder filterStr = new StringBuilder(1024);
				int filterCnt = 0;
				foreach (SLColumnFilterInfo filterInfo in _columnView.ColumnFilterInfos)
				{
					if (filterCnt != 0)
					{
                        filterStr.Append(" and ");
					}
                    // Each fixed filter is an equality test, joined with " and ". Quotes in the
                    // value are doubled. For example: Status = 'O''K' and Type = 'A'.
                    filterStr.AppendFormat("{0} = '{1}'", filterInfo.ColumnName, (Convert.ToString(filterInfo.ColumnValue) ?? string.Empty).Replace("'", "''"));

					filterCnt += 1;
				}

				// fill key fields chain
				StringBuilder sortStr = new StringBuilder(1024);
				int sortCnt = 0;
				if (_columnView.KeyFields != null && _columnView.KeyFields.Length > 0)
				{
					foreach (string keyField in _columnView.KeyFields)
					{
						// A null entry ends the key field list. When SortOnFirstVisibleColumn is
						// set, AlwaysHidden key fields are skipped so that they do not lead the
						// sort.
						if (keyField == null)
						{
							break;
						}
					    
                        if (SortOnFirstVisibleColumn && DoesColumnContainStyle(keyField, ColumnStyleEnum.AlwaysHidden))
                        {
                            continue;
                        }

						if (sortCnt != 0)
						{
							sortStr.Append(",");
						}
						sortStr.Append(keyField);
					    
						sortCnt += 1;
					}
				}

				int visibleIndex = 0;
				GridView.Columns.Clear();
				if (_columnView != null)
				{
					foreach (SLColumnInfo columnInfo in _columnView.ColumnInfos)
					{
						// don't have to worry about using the SLColumnView here because we are going
						// through our ColumnInfos and only adding ones that actually exist in the
						// DataTable
						foreach (DataColumn col in _dataTable.Columns)
						{
							if (col.ColumnName == columnInfo.FieldName)
							{
								AddColumn(columnInfo, visibleIndex++);
								break;
							}
						}
					}
				}

				SetSortColumns(sortCnt, sortStr);

				// bind
				_dataView = new DataView(_dataTable, filterStr.ToString(), sortStr.ToString(), DataViewRowState.CurrentRows);
				_fixedRowFilter = filterStr.ToString();

				_gridControl.DataSource = _dataView;
				
				GridColumns columns = ((ColumnView)_gridControl.MainView).Columns;

				for (int i = 0; i < _dataTable.Columns.Count; i++)
				{
					DataColumn col = _dataTable.Columns[i];
					SLColumnInfo sci = GetSLColumn(col);

					if (sci != null)
					{
						GridColumn gc = columns[sci.FieldName];

						if (sci.CustomFormatter != null)
						{
							gc.FormatString = sci.FormatString;
							gc.CustomFormat = sci.CustomFormatter;
						}
						else if (col.DataType == typeof(bool))
						{
							gc.ColumnEdit = this._repositoryItemCheckEdit;
						}
						else if (col.DataType == typeof(int) || col.DataType == typeof(decimal) || col.DataType == typeof(double))
						{
							gc.FormatType = FormatTypeEnum.Numeric;
							gc.FormatString = sci.FormatString;
						}
						else if (col.DataType == typeof(DateTime))
						{
							gc.FormatType = FormatTypeEnum.DateTime;
							gc.FormatString = sci.FormatString;
						}
					}
				}

				_gridControl.RefreshDataSource();

				// Initialize the search text field
				_searchCed.Text = "";
                // No row is focused after a load.
                _gridView.FocusedRowHandle = GridControl.InvalidRowHandle;
				
				// Must occur after initializing default Column Widths if any
				// But must also occur after adding and removing columns, which
				// happens above.
				if (this._originalState == null)
				{
					// The original layout is captured only once, after the columns are built.
					// "Restore defaults" relies on it.
					this._originalState = this.CreateViewDoc();
				}

				// Fix to resolve problem where sometimes all columns
				// will hide on a view with no columns in the saved state
				if (this.SavedState != null && this.SavedState.Columns.Count == 0 &&
					this.GridView.Columns.Count > 0)
				{
					this.SavedState = this.OriginalState;
				}

				this.RestoreGridViewSettings();
				GridView.EndUpdate();
			}
		}

		private void SetSortColumns(int sortCnt, StringBuilder sortStr)
		{
			if (sortCnt == 0)
			{
                if (this.SortOnFirstVisibleColumn)
                {
                    // apply sorting for the first column
                    if (this._columnView != null)
                    {
                        foreach (SLColumnInfo columnInfo in this._columnView.ColumnInfos)
                        {
                            // exclude columns with AlwaysHidden style
                            if (!this.DoesColumnContainStyle(columnInfo, ColumnStyleEnum.AlwaysHidden))
                            {
                                sortStr.Append(columnInfo.FieldName);
                                break;
                            }
                        }
                    }                   
                }
                // Bug in DevEx library if you don't find first field on grid view so
                // this fix checks manually if first field is in columns prior to setting it
                else if (_gridView.Columns[0].IsOption((ColumnOptions)16))
                {
                    sortStr.Append(_gridView.Columns[0].FieldName);
                }
			}

			// reset all sorting then prepare and apply set sorting
			foreach (GridColumn column in GridView.Columns)
			{
				column.SortIndex = -1;
				column.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			}

			string sortStrStr = sortStr.ToString();
			// The fields are split on commas and numbered in order, all ascending. For example,
			// "A,B" gives A SortIndex 0 and B SortIndex 1. A name with no matching column is
			// skipped without using up an index.
			string[] sortField = sortStrStr.Split(",".ToCharArray());
			int index = 0;
			foreach (string fieldName in sortField)
			{
				foreach (GridColumn column in GridView.Columns)
				{
					if (column.FieldName == fieldName)
					{
						column.SortIndex = index++;
						column.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
						break;
					}
				}
			}
		}

		public bool ColumnInView(DataColumn col)
		{
			return (GetSLColumn(col) != null);
		}

		public SLColumnInfo GetSLColumn(DataColumn col)
		{
			if (_columnView == null)
			{
				return null;
			}
			else
			{
				foreach (SLColumnInfo columnInfo in _columnView.ColumnInfos)
				{
					if (col.ColumnName == columnInfo.FieldName)
					{
						return columnInfo;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Adds a column (in situations where we're inheriting from this control)
		/// </summary>
		/// <param name="columnInfo">The SLColumnInfo instance for the column</param>
		/// <returns>The GridColumn object that is added to the view</returns>
		protected virtual GridColumn AddColumn(SLColumnInfo columnInfo, int visibleIndex)
		{
			GridColumn gc = _gridView.Columns.Add(columnInfo.FieldName);
			gc.Caption = columnInfo.DisplayName;
			// MinWidth is lowered when needed so that a configured width below the default minimum
			// is not raised.
			if (columnInfo.Width < gc.MinWidth)
			{
				gc.MinWidth = columnInfo.Width;
			}
			gc.Width = columnInfo.Width;
			gc.VisibleIndex = visibleIndex;
			gc.BorderStyle.BackColor = columnInfo.ColumnBorderColor;
			bool canFilter = false;
			bool canResize = true;
			bool canMove = true;
			bool graySpaceBefore = false;
			bool needOwnCellStyle = false;
			bool wordWrap = false;
			bool fixedwidth = true;
			bool noTextColumn = false;

			// Styles are applied after Width and VisibleIndex are set, so BestFitWidth, Hidden and
			// AlwaysHidden override the configured values.
			if (columnInfo.Styles != null)
			{
				foreach (Core.UI.Extended.ColumnStyleEnum style in columnInfo.Styles)
				{
					switch (style)
					{
						case ColumnStyleEnum.BestFitWidth:
							gc.BestFit();
							break;
						case ColumnStyleEnum.OwnCellStyle:
							needOwnCellStyle = true;
							break;
						case ColumnStyleEnum.AlwaysHidden:
							gc.VisibleIndex = -1;
							gc.Width = 0;
							gc.MinWidth = 0;
							canFilter = true;
							canResize = false;
							canMove = false;
							// The "AlwaysHidden" caption prefix is the marker that the header
							// menus and CreateViewDoc test for. It keeps these columns out of
							// "show column" entries.
							gc.Caption = "AlwaysHidden" + gc.Caption;
							break;
						case ColumnStyleEnum.Hidden:
							gc.VisibleIndex = -1;
							break;
						case ColumnStyleEnum.Right:
							gc.StyleName = "Right";
							break;
						case ColumnStyleEnum.Center:
							gc.StyleName = "Center";
							break;
						case ColumnStyleEnum.FilterIncludeSpace:
							graySpaceBefore = true;
							break;
						case ColumnStyleEnum.CanFilter:
							canFilter = true;
							break;
						case ColumnStyleEnum.NoFixedWidth:
							fixedwidth = false;
							break;
						case ColumnStyleEnum.NoResize:
							canResize = false;
							break;
						case ColumnStyleEnum.NoMove:
							canMove = false;
							break;
						case ColumnStyleEnum.WrapText:
							wordWrap = true;
							break;
						case ColumnStyleEnum.NoTextColumn:
							noTextColumn = true;
							break;
						case ColumnStyleEnum.WordWrap:
							gc.StyleName = "WordWrap";
							break;
					}
				}
			}

			// The options are built from the flags collected above. The 256 option is always
			// included, and the 2048 option applies only to a no-text column whose caption is
			// empty.
			gc.Options = (canMove ? (ColumnOptions)16 : 0) | 
				(!needOwnCellStyle ? (ColumnOptions)32 : 0) |
				(ColumnOptions)256 |
				(canResize ? (ColumnOptions)2 : 0) |
				(fixedwidth ? (ColumnOptions)8 : 0) |
				(graySpaceBefore ? (ColumnOptions)512 : 0) |
				(canFilter ? (ColumnOptions)64 : 0) |
				(wordWrap ? (ColumnOptions)1024 : 0) |
				(noTextColumn && gc.Caption.Length == 0 ? (ColumnOptions)2048 : 0);

			return gc;
		}

		protected virtual GridColumn AddColumn(int columnIdx, int visibleIndex)
		{
			SLColumnInfo columnInfo = this._columnView.ColumnInfos[columnIdx];
			return AddColumn(columnInfo, visibleIndex);
		}

		protected virtual SLColumnInfo GetColumnInfo(string fieldName)
		{
			if (this._columnView == null || this._columnView.ColumnInfos.Count == 0)
			{
				return null;
			}

			for (int i = 0; i < this._columnView.ColumnInfos.Count; i++)
			{
				SLColumnInfo columnInfo = this._columnView.ColumnInfos[i];

				if (columnInfo.FieldName == fieldName)
				{
					return columnInfo;
				}
			}

			return null;
		}

		protected virtual bool DoesColumnContainStyle(string fieldName, ColumnStyleEnum colStyle)
		{
			return this.DoesColumnContainStyle(this.GetColumnInfo(fieldName), colStyle);
		}

		protected virtual bool DoesColumnContainStyle(SLColumnInfo colInfo, ColumnStyleEnum colStyle)
		{
			if (colInfo == null)
			{
				return false;
			}

			ColumnStyleEnum[] existingColumnStyles = colInfo.Styles;

			if (existingColumnStyles == null)
			{
				return false;
			}

			foreach (ColumnStyleEnum existingColStyle in existingColumnStyles)
			{
				if (existingColStyle == colStyle)
				{
					return true;
				}
			}

			return false;
		}

		protected virtual void ResetData()
		{
			// cleanup those references in data caches
			_gridControl.DataSource = null;

			// force a refresh the data components
			_gridControl.RefreshDataSource();
		}

		protected override bool ProcessMnemonic(char charCode)
		{
			bool isAlt = (ModifierKeys & Keys.Alt) == Keys.Alt;
			if (!isAlt)
			{
				// Non-Alt mnemonic characters are typed into the search box when filtering is
				// allowed. Alt mnemonics go on to the default processing.
				if (this.AllowFilter)
				{
					_searchCed.SimulateKeyPress((Keys)charCode);
				}
			}
			
			return !isAlt;	// from msdn: Return true to process the key as a mnemonic, and false to unconditionally disable the processing of keys as mnemonics.
		}

		private static bool IsSearchableChar(char c)
		{
			return (Char.IsLetterOrDigit(c) 
					|| Char.IsPunctuation(c) 
					|| Char.IsSeparator(c) 
					|| Char.IsSymbol(c));
		}

		private void DoBackgroundSearch(char c)
		{
			DateTime newTime = DateTime.Now;

			// If the seconds part of the gap since the last grid key press exceeds
			// RESET_BG_SEARCH_SECONDS, a new search word starts. Otherwise the character is
			// appended to the current word.
			if ((newTime - _lastGridKeyPressTime).Seconds > RESET_BG_SEARCH_SECONDS)
			{
				_bgSearchText = c.ToString();
			}
			else
			{
				_bgSearchText += c;
			}

			_lastGridKeyPressTime = newTime;

			// If the the search on the current piece of text doesn't work, the
			// search on the concatenated text won't work either, so only search
			// on the current piece of concatenated text if it won't return
			// every row to speed things up
			if (!SearchOnText(_bgSearchText) && SearchOnText(c.ToString()))
			{
				_bgSearchText = c.ToString();
			}
		}

		/// <summary>
		/// Escapes the characters of a search text that have a special meaning in a LIKE filter.
		/// </summary>
		private static string escapedFilter([NotNull]string filter)
		{
			string retString = "";
			foreach (char c in filter)
			{
				switch (c)
				{
					case '[':
					case ']':
					case '%':
					case '*':
						// Wildcard and bracket characters are wrapped in brackets so they match
						// literally. A quote is doubled. For example, 50% becomes 50[%] and O'Neil
						// becomes O''Neil.
						retString += "[" + c + "]";
						break;
					case '\'':
						retString += "''";
						break;
					default:
                        retString += c;
						break;
				}
			}
			return retString;
		}
        
		private bool SearchOnText(string searchText)
		{
			if (!this.AllowFilter)
			{
				return false;
			}

			string rowFilter = string.Empty;
			
			for (int i = 0; i < _gridView.Columns.Count; i++)
			{
				GridColumn column = this._gridView.Columns[i];

				// Only visible string columns take part in the search. If there are none, the
				// method returns false and the current RowFilter is left unchanged.
				if (column == null || column.VisibleIndex == -1 || column.ColumnType != typeof(string))
				{
					continue;
				}

				if (!string.IsNullOrEmpty(rowFilter))
				{
					rowFilter += " OR ";
				}

				// Each column gets a contains-match, and the columns are joined by OR. For
				// example: Name LIKE '%ab%' OR City LIKE '%ab%'.
				rowFilter += column.FieldName + " LIKE '%" + escapedFilter(searchText) + "%'";
			}

			if (string.IsNullOrEmpty(rowFilter))
			{
				return false;
			}

			if (!string.IsNullOrEmpty(_fixedRowFilter))
			{
				rowFilter = "(" + _fixedRowFilter + ") AND (" + rowFilter + ")";
			}

			try
			{
				_dataView.RowFilter = rowFilter;
				return true;
			}
			catch (EvaluateException)
			{
				return false;
			}
		}
		#endregion

		#region Callbacks
		protected virtual void _gridView_StartSorting(object sender, EventArgs e)
		{}
			
		protected virtual void _gridView_EndSorting(object sender, EventArgs e)
		{
			RestoreSelections();
		}

		protected virtual void _lookUpEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (ModifierKeys == Keys.Control)
			{
				if (e.KeyCode == Keys.End)
				{
					if (_gridView.RowCount > 0)
					{
						int ndx = _gridView.RowCount - 1;
						_gridView.MakeRowVisible(ndx, false);
					}
				}
				else if (e.KeyCode == Keys.Home)
				{
					if (_gridView.RowCount > 0)
					{
						_gridView.MakeRowVisible(0, false);
					}
				}
			}

			if (e.KeyCode == Keys.Down)
			{
				SetSelectedAndFocusedRow(_gridView.FocusedRowHandle + 1);
			}
			else if (e.KeyCode == Keys.Up)
			{
				SetSelectedAndFocusedRow(_gridView.FocusedRowHandle - 1);
			}
		}

		private void _gridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
			_lastUpTime = new DateTime(0);
		}

		protected virtual void _gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			_lastUpTime = new DateTime(0);
		}

		/// <summary>
		/// Protected because for the ColumnPicker if an item falls out of view
		/// it has to make it visible since GetFirstVisibleColumn() doesn't take
		/// into account whether a column is actually visible in the gridview since
		/// it just wants to deal with the LDS schema
		/// </summary>
		protected virtual string GetFirstVisibleColumnFieldName()
		{
			SLColumnInfo firstColInfo = GetFirstVisibleColumn();

			if (firstColInfo != null)
			{
				return firstColInfo.FieldName;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// This method is virtual because if your data model is a bit differnt then the
		/// standard (master-child relationship) like the ColumnPickerDlg 
		/// then you may wish to base your first column differently
		/// </summary>
		/// <returns>GridColumn that is sorted first when displayed.</returns>
		protected virtual SLColumnInfo GetFirstVisibleColumn()
		{
			// reading from left of list to right, whichever sort column is not
			// hidden is the first one that will go in our list of sort columns.
			// All others are ignored.  This way users can specify a column
			// just for sorting but not show it.  Only catch is when you attempt
			// to re-show that column in the gridview it doesn't attempt to set
			// the sorting for that column so its not visibly obvious what the
			// grid is sorted on.
			foreach (string keyField in _columnView.KeyFields)
			{
				if (!this.DoesColumnContainStyle(keyField, ColumnStyleEnum.AlwaysHidden))
				{
					return GetColumnInfo(keyField);
				}
			}

			foreach (SLColumnInfo columnInfo in _columnView.ColumnInfos)
			{
				if (!this.DoesColumnContainStyle(columnInfo, ColumnStyleEnum.AlwaysHidden))
				{
					return columnInfo;
				}
			}

			// If no key field or column is free of the AlwaysHidden style, the first key field is
			// used, or else the first column.
			if (_columnView.KeyFields != null && _columnView.KeyFields.Length > 0)
			{
				return GetColumnInfo(_columnView.KeyFields[0]);
			}
			else
			{
				return _columnView.ColumnInfos[0];
			}
		}
		#endregion
		#region watch for search text paste
		

		private void _searchCed_AfterPaste(object sender, EventArgs e)
		{
			string searchString = _searchCed.UnmaskedText;
			if (searchString.Length > 0)
			{
				SearchOnText(searchString);
			}
		}
		#endregion
		#region typed search
		private void _searchCed_KeyUp(object sender, KeyEventArgs e)
		{
			Keys passKey = e.KeyCode;
			if (passKey == Keys.Back || passKey == Keys.Delete)
			{
				// Back and Delete are handled on KeyUp, after the text has changed.
				SearchOnText(_searchCed.UnmaskedText);
				e.Handled = true;
			}
		}

		private void _searchCed_KeyDown(object sender, KeyEventArgs e)
		{
			Keys passKey = e.KeyCode;
			if (passKey == Keys.Down 
						|| passKey == Keys.Up
						|| passKey == Keys.PageDown
						|| passKey == Keys.PageUp
						|| passKey == Keys.F2
						|| passKey == Keys.F3
						|| e.Control && passKey == Keys.F)
			{
				// Navigation and function keys are passed to the grid, so the user can move
				// through the rows while the focus stays in the search box.
				_gridView.GridControl.ReceiveKey(e);
				e.Handled = true;
			}
		}

		private void _searchCed_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (IsSearchableChar(e.KeyChar))
			{
				if (sender != null)
				{
					// KeyPress fires before the character is added to the text, so it is appended
					// here.
					SearchOnText(_searchCed.UnmaskedText + e.KeyChar);
				}
			}
		}
		#endregion
		#region ComboBox Callbacks
		private void _comboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ComboBoxSelectedIndexChanged != null)
				ComboBoxSelectedIndexChanged(sender,e);
		}

		private void _comboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (ComboBoxSelectionChangeCommitted != null)
				ComboBoxSelectionChangeCommitted(sender, e);
		}
		#endregion

		protected virtual void OnCustomColorCell(DrawColorEventArgs e)
		{
			if (CustomColorCell != null)
			{
				CustomColorCell(this,e);
			}
		}

		protected void OnGridDefaultsRestored(object sender, EventArgs e)
		{
			if (GridDefaultsRestored != null)
			{
				GridDefaultsRestored(this, e);
			}
		}
		
		protected void OnPreDragMove(PreDragMoveEventArgs e)
		{
			if (PreDragMove != null)
			{
				PreDragMove(this, e);
			}
		}

		protected void OnActivated(MouseEventArgs e)
		{
			if (ItemActivated != null)
			{
				ItemActivated(this, e);
			}
		}
		#region custom draw cell for special coloring of rows
		/// <summary>
		/// Draw colored backgrounds, red line on won't work if underlying grid
		/// uses a datatable as its source because there is no easy way of getting
		/// the underlying VO object, so override those functions
		/// and use the VO instead.  Control will work just fine though.
		/// </summary>
		private void _gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			DataRow dataRow = _gridView.GetDataRow(e.RowHandle);

			ViewStyle styleInfo = e.Style;
			Color rowColor = styleInfo.ForeColor, rowBackColor = styleInfo.BackColor;

			// Draw colored background if object has been filled in with custom colored background flag
			DrawColorEventArgs args = new DrawColorEventArgs(dataRow, e.Column, rowColor,
				rowBackColor, styleInfo.Font, _gridView.IsRowSelected(e.RowHandle));
			OnCustomColorCell(args);
			styleInfo.ForeColor = args.RowColor;

			styleInfo.BackColor = args.RowBackColor;
			styleInfo.Font = args.Font;

			// Only show the red line when we aren't in readonly mode for move or drag
			if (DrawRedLineOnDragOver && !_readOnly)
			{
				// The red line is drawn in two cases. In move mode it marks the row under the
				// cursor, but only after the pointer has left the row where the drag started. In
				// drop-in mode it marks the row last accepted by DragOver. It sits along the top
				// edge of the target row.
				if ((_dragMove && _dragMoveStartIndex != -1 && e.RowHandle == _dragMoveEndIndex && _dragMoveEndIndex != _dragMoveStartIndex)
					|| (_dragEnter && e.RowHandle == _dragOverIndex && _dragOverIndex != -1))
				{
					// Draw red line above this row, because drop will be below
					Rectangle r = e.Bounds;
					e.Graphics.FillRectangle(Brushes.Red, r.Left - 1, r.Top - 1, r.Width + 2, 1);
				}
			}
		}

		protected virtual void OnDrawNullCell(DrawNullCellEventArgs e)
		{
			if (DrawNullCell != null)
			{
				DrawNullCell(this, e);
			}
		}

		/// <summary>
		/// FillNullCells, when you have grids with more than two rows of data
		/// this can be very time intensive, so test first before doing this on
		/// larger datasets.  If you don't call this function the grid will
		/// go through and fill in the NULL values for columns that are visible
		/// only, there is a small performance gain by calling this beforehand.
		/// </summary>
		public void FillNullCells()
		{
			// This runs at most once, since _allFull blocks later calls, and only when a
			// DrawNullCell handler exists. Only visible columns are visited, and a cell is written
			// only if the handler changed the value.
			if (this.DrawNullCell != null && !this._allFull)
			{
				GridView.BeginUpdate();
				for (int j = 0; j < this._gridView.TotalRowCount; j++)
				{
					foreach (GridColumn col in GridView.Columns)
					{
						if (col.VisibleIndex >= 0)
						{
							object val = GridView.GetRowCellValue(j, col);
							if (val == null || val == DBNull.Value)
							{
								DrawNullCellEventArgs ce = new DrawNullCellEventArgs(GridView.GetDataRow(j), col.AbsoluteIndex);
								DrawNullCell(this,ce);

								if (ce.val != val)
								{
									GridView.SetRowCellValue(j, col, ce.val);
								}
							}
						}
					}
				}
				GridView.EndUpdate();
				_allFull = true;
			}
		}

		private void _gridView_PopulateNullCell(object sender, PopulateNullCellEventArgs e)
		{
			// Columns without a field name are skipped.
			if (e.Column.FieldName.Length > 0)
			{
				DataRow dr;
				try
				{
					dr = _gridView.GetDataRow(e.RowHandle);
				}
				catch (NullReferenceException)
				{
					//NullReferenceException when grid filled and then scroll down
					// Probably due to bug in DevEx library
					return;
				}
				catch (IndexOutOfRangeException)
				{
					//IndexOutOfRangeException when grid filled and then scroll down
					// Probably due to bug in DevEx library
					return;
				}
				// The new-item row has no data row either.
				if (dr == null)
					return;
				
				// The index passed on is the DataTable column ordinal, not the grid column
				// position.
				int idx = dr.Table.Columns[e.Column.FieldName].Ordinal;

				DrawNullCellEventArgs dnce = new DrawNullCellEventArgs(dr, idx);
				
				OnDrawNullCell(dnce);

				e.val = dnce.val;
			}
		}

		#endregion

		/// <summary>
		/// This is on the GridView and will get mapped to either a new MenuStrip based
		/// context menu or a Control property based context menu depending on how the
		/// user inputted the settings for the base UI SmartList.
		/// </summary>
		public ColumnHeaderEventHandler ColumnHeaderAct;
		#region ContextMenu events
		private void _gridView_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				DateTime now = DateTime.Now;

				// An activation is two left mouse-ups within the system double-click time. The
				// timestamp is then cleared so a third click does not fire again. Focus changes
				// also clear it, so clicks on different cells never pair up.
				if (now - _lastUpTime <= _doubleTime)
				{
					_lastUpTime = new DateTime(0);
					OnActivated(e);
				}
				else
				{
					_lastUpTime = now;
				}
			}
		}

		private void _noneLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (NoneLinkClicked != null)
				NoneLinkClicked(sender, e);
		}
		private void _gridContextMenuStrip_Opened(object sender, EventArgs e)
		{
			HideColumnMenuItem.Enabled = true;

			if (_gridHitInfo.Column != null)
			{
				foreach (SLColumnInfo colInfo in _columnView.ColumnInfos)
				{
					if (colInfo.FieldName == _gridHitInfo.Column.FieldName && colInfo.CannotBeHidden)
					{
						HideColumnMenuItem.Enabled = false;
						break;
					}
				}
			}
			else
			{
				HideColumnMenuItem.Enabled = false;
			}

			if (this.HeaderContextMenuStripOpened != null)
			{
				this.HeaderContextMenuStripOpened(sender, e);
			}
		}

		public void _gridContextMenuStrip_Closed(
			object sender, ToolStripDropDownClosedEventArgs e)
		{
			if (HeaderContextMenuStripClosed != null)
			{
				HeaderContextMenuStripClosed(sender, e);
			}
		}

		private void RestoreColumnDefaultsMenuItem_Click(object sender, EventArgs e)
		{
			this.OnGridDefaultsRestored(this, new EventArgs());

			this.RestoreGridViewSettings();
		}

		private void HideColumnMenuItem_Click(object sender, EventArgs e)
		{
			/* Hide column - alter grid display only */
			foreach (SLColumnInfo colInfo in _columnView.ColumnInfos)
			{
				if (colInfo.FieldName == _gridHitInfo.Column.FieldName && !colInfo.CannotBeHidden)
				{
					_gridHitInfo.Column.VisibleIndex = -1;
				}
			}
		}

		private void ShowAllColumnsMenuItem_Click(object sender, EventArgs e)
		{
			/* Show columns - alter grid display only */
			foreach (GridColumn column in GridView.Columns)
			{
				if (column.VisibleIndex == -1 && !column.Caption.StartsWith("AlwaysHidden"))
				{
					column.VisibleIndex = GetVisibleIndex(column.AbsoluteIndex);
				}
			}
		}

		private void _showColTSMenuItem_Click(object sender, EventArgs e)
		{
			GridColumn column;
			if (this._columnHeadSel != ColumnHeaderSelection.UseDefault)
			{
				MenuStripItemWithTag menuItem = (MenuStripItemWithTag) sender;

				/* Show column - alter grid display only */
				column = GridView.Columns.ColumnByName((string) menuItem.Tag);
			}
			else
			{
				MenuItemWithTag menuItem = (MenuItemWithTag) sender;

				/* Show column - alter grid display only */
				column = GridView.Columns.ColumnByName((string) menuItem.Tag);
			}

			if (column != null)
			{
				column.VisibleIndex = GetVisibleIndex(column.AbsoluteIndex);
			}
		}

		private void _restColDefMenuItem_Click(object sender, EventArgs e)
		{
			this.OnGridDefaultsRestored(this, new EventArgs());

			/* Restore column defaults */
			RestoreGridViewSettings();
		}

		private void _hideColMenuItem_Click(object sender, EventArgs e)
		{
			/* Hide column - alter grid display only */
			_gridHitInfo.Column.VisibleIndex = -1;
		}

		private void _showAllColMenuItem_Click(object sender, EventArgs e)
		{
			/* Show columns - alter grid display only */
			foreach (GridColumn column in GridView.Columns)
			{
				if (column.VisibleIndex == -1 && !column.Caption.StartsWith("AlwaysHidden"))
				{
					column.VisibleIndex = GetVisibleIndex(column.AbsoluteIndex);
				}
			}
		}

		private void _showColMenuItem_Click(object sender, EventArgs e)
		{
			MenuItemWithTag menuItem = (MenuItemWithTag) sender;

			/* Show column - alter grid display only */
			GridColumn column = GridView.Columns.ColumnByName((string) menuItem.Tag);
			
			if (column != null)
			{
				column.VisibleIndex = GetVisibleIndex(column.AbsoluteIndex);
			}
		}
		#endregion
		#region Dragging Items
		/// <summary>
		/// Handles the mouse down event, if its the left mouse button find the
		/// row it was pressed over (if any) and start highlighting selections.
		/// </summary>
		private void _gridControl_MouseDown(object sender, MouseEventArgs e)
		{
			// Any earlier drag state is cleared, so each press starts a fresh selection or drag.
			Focus();

			_dragStartRowIndex = _dragMoveStartIndex = -1;
			this._alreadyDragging = false;
			this._isReallyDragging = false;

			_mouseDownTime = DateTime.Now;
			Point clickPoint = e.Location;
		    _gridHitInfo = this._gridView.CalcHitInfo(clickPoint);

				if (e.Button == MouseButtons.Left)
				{
					if (_gridHitInfo.InRow)
					{
						_dragMoveStartIndex = _dragMoveEndIndex = _gridHitInfo.RowHandle;
						_dragStartRowIndex = _dragEndRowIndex = _gridHitInfo.RowHandle;
						_dragLastY = e.Y;
					}
					else
					{
						_dragMoveStartIndex = _dragMoveEndIndex = -1;
					}

					if (_gridHitInfo.InColumn)
					{
						// A header click may start a sort. Saving the selection here lets
						// EndSorting restore it.
						SaveSelections();
					}

					// Fire off cell click event
					if (_gridHitInfo.InRowCell)
					{
						DataRowView drv = (DataRowView) GridView.GetRow(_gridHitInfo.RowHandle);
						DataRow dr = drv.Row;
						if (CellClicked != null)
						{
							CellClicked(this,new CellInfoEventArgs(_gridHitInfo.Column.FieldName,dr));
						}
					}
				}
				else
				{
					_dragMoveStartIndex = _dragMoveEndIndex = -1;
				}
		}

		/// <summary>
		/// Figures out there the mouse is currently and highlights the row selected
		/// (exclusive of row 0, since text box is directly above grid view.)
		/// </summary>
		private void _gridControl_MouseMove(object sender, MouseEventArgs e)
		{
				// Tracking runs only after a left press on a row and only while DragOut is off.
				if (_dragStartRowIndex != -1 && !_dragLeave)
				{
					int moveAmount = e.Y - _dragLastY;

					// Vertical movement of ALLOWANCE pixels or less is treated as jitter and
					// ignored.
					if (Math.Abs(moveAmount) > ALLOWANCE)
					{
						// Move mode needs all of the following: DragMove is on, the left button is
						// held, and neither Ctrl nor Shift is pressed. Without them the drag
						// extends the selection instead.
						bool	holdingCntrl = ((DragMove) // do not allow dragmove if DragLeave is also true
							&& (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left
							&& (Control.ModifierKeys & Keys.Control) == 0
							&& (Control.ModifierKeys & Keys.Shift) == 0);

					GridHitInfo gridHitInfo = _gridView.CalcHitInfo(new Point(e.X, e.Y));

					// Sets the end row index to the row user mouse is currently over
					int curRowIndex = gridHitInfo.RowHandle;

					// If we are over the empty area or header row scroll up
					if (curRowIndex < 0)
					{
						if (gridHitInfo.InColumnPanel || gridHitInfo.InGroupPanel 
							|| e.Y <= _gridView.GridControl.Top)
						{
							// Over the header, or above the grid, the target steps one row up, but
							// not below row 0. Over empty space below the rows it steps one row
							// down, but not past the last row.
							curRowIndex = Math.Max((holdingCntrl ? _dragMoveEndIndex : _dragEndRowIndex) - 1, 0);
						}
						else
						{
							// Scroll down just one row, because EndSelection will
							// eventually invoke LeftCoord property changes, forcing
							// the selected rows to expand which can be very expensive
							// in terms of performance.
							curRowIndex = Math.Min((holdingCntrl ? _dragMoveEndIndex : _dragEndRowIndex) + 1, _gridView.RowCount - 1);
						}
					}
					
					if (holdingCntrl)
					{
						// Not locked down to just valid rows, is locked down to not
						// allowing you to move objects to wrong locations,
						// SelectionAssignmentMgr is one of the verifiers
						if(_readOnly)
						{
							return;
						}
						
						PreDragMoveEventArgs predrageventArgs = new PreDragMoveEventArgs();
						OnPreDragMove(predrageventArgs);
						if (predrageventArgs.Cancel)
						{
							return;
						}
						// Okay to move table lines
						int lastIndex = _dragMoveEndIndex;
						_dragMoveEndIndex = curRowIndex;
						_dragLastY = e.Y;

						if (lastIndex != -1)
						{
							_gridView.InvalidateRow(lastIndex);
						}
						_gridView.MakeRowVisible(curRowIndex, true);
						return;
					}
					else
					{
						// If we've gone beyond the ends turn around
						if ((curRowIndex > _dragEndRowIndex && moveAmount <= 0) ||
							(curRowIndex < _dragEndRowIndex && moveAmount >= 0))
						{
							curRowIndex = _dragEndRowIndex;
						}
					
						// If they've moved then make the selection visible
						if (curRowIndex != _dragEndRowIndex)
						{
							// Min and Max remove the concept of forward and backwards selection
							// since order doesn't matter -> get all the rows in between
							int minRowIndex = Math.Min(_dragStartRowIndex, curRowIndex);
							int maxRowIndex = Math.Max(_dragStartRowIndex, curRowIndex);

							// Don't select anything if were just on the header row, this
							// causes problems.
							if (minRowIndex >=0 && maxRowIndex >= 0)
							{
								_gridView.BeginSelection();
								try
								{
									// With no Ctrl or Shift the drag replaces the selection. With
									// either key held it adds to the existing selection.
									if ((Control.ModifierKeys & Keys.Control) == 0 
										&& (Control.ModifierKeys & Keys.Shift) == 0)
									{
										_gridView.ClearSelection();
									}

									// Ignore group rows when selecting, user should
									// expand the tree and then select that way
									for (int gcIdx = minRowIndex; gcIdx <= maxRowIndex; gcIdx++)
									{
										if (!this._gridView.IsGroupRow(gcIdx))
										{
											_gridView.SelectRow(gcIdx);
										}
									}
								}
								finally
								{
									_gridView.EndSelection();
								}

								// If the cell the mouse is currently over isn't visible
								// then make it visible by scrolling the control.
								if (_gridView.IsRowVisible(curRowIndex) != RowVisibleState.Visible)
								{
									_gridView.MakeRowVisible(curRowIndex, false);
								}
							}

							// This row becomes the anchor for the next move's direction check.
							_dragEndRowIndex = curRowIndex;
						}

						// Save this y position if we are allowing drops, so we know which
						// way to bump if we are allowed to drop there.
						_dragLastY = e.Y;
					}
					}
				}

			TimeSpan span = new TimeSpan(0);
			if (_mouseDownTime != DateTime.MinValue)
			{
				span = DateTime.Now - _mouseDownTime;
			}

			// Drag/Drop Callback
			if (!_readOnly 
				&& span.Milliseconds > DRAGTIMEMIN 
				&& _dragLeave 
				&& DragLeaveItem != null 
				&& e.Button == MouseButtons.Left
				&& !_alreadyDragging
				&& _dragStartRowIndex != -1)
			{
				// The first move that qualifies only arms _isReallyDragging. DoDragDrop starts on
				// the following move, and _alreadyDragging prevents a second start until the next
				// mouse down or up.
				if (_isReallyDragging)
				{
					DragLeaveItemEventArgs args = new DragLeaveItemEventArgs(new object());
					DragLeaveItem(this, args);

					if (args.DragContainer != null)
					{
						_alreadyDragging = true;
						this._gridControl.DoDragDrop(args.DragContainer, DragDropEffects.Copy);
					}
				}

				_isReallyDragging = true;
			}

			GridHitInfo info = GridView.CalcHitInfo(e.Location);
			if (MouseMovedCellInfo != null)
			{
				string fieldName = string.Empty;
				if (info.Column != null)
				{
                    fieldName = info.Column.FieldName;
				}

				// A handle that is not a data row gives a null row object. The event then reports
				// a null DataRow.
				DataRowView drv = (DataRowView) GridView.GetRow(info.RowHandle);
				DataRow dr = drv == null ? null : drv.Row;
					
				MouseMovedCellInfo(this, new CellInfoEventArgs(fieldName, dr));
			}
		}
		/// <summary>
		/// Ends the selection, resetting everything.
		/// </summary>
		private void _gridControl_MouseUp(object sender, MouseEventArgs e)
		{
			// Reset Cell Start location for selection highlighting
			_dragStartRowIndex = -1;
			
			// Drag Move Callback
			DragMoveItemEventHandler dragMoveItem = this.DragMoveItem;
			// DragMoveItem fires only when the drop row differs from the start row. No event fires
			// when the mouse is released on the starting row.
			if (!this._readOnly && this._dragMove && _dragMoveStartIndex != -1 && _dragMoveStartIndex != _dragMoveEndIndex && dragMoveItem != null)
			{
				dragMoveItem(this, new DragMoveItemEventArgs(_dragMoveEndIndex));
			}
            
			_dragMoveStartIndex = -1;
			this._alreadyDragging = false;
			this._isReallyDragging = false;

			_mouseDownTime = DateTime.MinValue;

			if (e.Button == MouseButtons.Right)
			{

                /* Show grid header popup menu */
				Point clientPoint = PointToClient(Control.MousePosition);
				// The header menu appears only when the last mouse-down hit the column panel and
				// header menus are allowed. Its form is chosen by ColumnHeadSel.
				if (!_dontAllowHeaderMenu && _gridHitInfo != null && _gridHitInfo.InColumnPanel)
				{
					if (this._columnHeadSel == Core.UI.WinForms.ColumnHeaderSelection.UseColumnChecks)
					{
                        if (this.ColumnHeaderAct != null)
						{
                            // With column checks, the caller's handler replaces the built-in menu
                            // entirely.
                            ColumnHeaderAct();
						    return;
						}
					}
					else if (this._columnHeadSel == ColumnHeaderSelection.UseNewMenuStrips)
					{           
						// Init context menu with fresh strings
						SetContextMenuStrip();

						HideColumnMenuItem.Enabled = _gridHitInfo.InColumn;
						this.GridHeaderContextMenuStrip.Show(this, clientPoint);
					}
                    else if (this._columnHeadSel == ColumnHeaderSelection.UseDefault)
					{	
						// Init context menu with fresh strings
						SetContextMenu();

						_hideColMenuItem.Enabled = _gridHitInfo.InColumn;
						_gridContextMenu.Show(this, clientPoint);
					}
				}
				else if (_gridHitInfo != null && _gridHitInfo.IsValid)
				{
					if (this._contextMenuType == ContextMenuType.SameAsHeaderType)
					{
						if (this._columnHeadSel == ColumnHeaderSelection.UseNewMenuStrips)
						{
							if (this.ContextMenuStrip != null)
							{
								this.ContextMenuStrip.Show(this, clientPoint);
							}
						}
						else if (this._contextMenu != null)
						{
							this._contextMenu.Show(this, clientPoint);
						}
					}
					else
					{
						if (_contextMenuType == ContextMenuType.ToolStripMenu)
						{
							if (this.ContextMenuStrip != null)
							{
								this.ContextMenuStrip.Show(this, clientPoint);
							}
						}
						else if (_contextMenuType == ContextMenuType.ContextMenu && _contextMenu != null)
						{
							_contextMenu.Show(this, clientPoint);
						}
					}
				}
			}
			
		}
		/// <summary>
		/// Ends highlighting and resets the controls variables for selection highlighting.
		/// </summary>
		private void _gridControl_MouseLeave(object sender, EventArgs e)
		{
			_dragStartRowIndex = -1;
			_dragMoveStartIndex = -1;
		}
		#endregion
		#region Drag and Drop Callbacks
		/// <summary>
		/// Handler for the _gridControl DragOver event, so also control button
		/// </summary>
		private void _gridControl_DragOver(object sender, DragEventArgs e)
		{
			if (!_readOnly && DragOverItem != null)
			{
				Point p = new Point(e.X,e.Y);
				p = _gridControl.PointToClient(p); // Screen coordinates are converted to grid coordinates.

				GridHitInfo gridHitInfo = _gridView.CalcHitInfo(p);
				int curRowIndex = gridHitInfo.RowHandle;

				// Fire event to ask permission to allow move before doing it
				PreDragMoveEventArgs predrageventArgs = new PreDragMoveEventArgs();
				OnPreDragMove(predrageventArgs);
				if (predrageventArgs.Cancel)
				{
					return;
				}
				
				DragOverItem(this, e);

				// A target row is recorded only when the DragOverItem handler set the Copy effect.
				// The previous row is invalidated so its red line is erased.
				if (e.Effect == DragDropEffects.Copy)
				{
					_dragOverOldIndex = _dragOverIndex;
					_dragOverIndex = curRowIndex;
					if (_dragOverOldIndex != -1)
					{
						_gridView.InvalidateRow(_dragOverOldIndex);
					}
					_gridView.MakeRowVisible(curRowIndex, true);
				}
				else
				{
					_dragOverIndex = -1;
				}
			}
		}
		/// <summary>
		/// Handler for the _gridControl DragDrop event, so also control button
		/// </summary>
		private void _gridControl_DragDrop(object sender, DragEventArgs e)
		{
			if (!_readOnly && DragDropItem != null)
			{
				// The target is cleared before the drop so the red line is not redrawn afterwards.
				_dragOverIndex = -1;

				Point p = new Point(e.X,e.Y);
				p = _gridControl.PointToClient(p); // Screen coordinates are converted to grid coordinates.

				GridHitInfo gridHitInfo = _gridView.CalcHitInfo(p);
				int rowIndex = gridHitInfo.RowHandle;

				if (_dragOverOldIndex != -1)
				{
					_gridView.InvalidateRow(_dragOverOldIndex);
				}
				DragDropItem(this, new DragDropItemEventArgs(e.Data,rowIndex));
			}
		}
		#endregion
		#region Settings changed event handlers
		
		/// <summary>
		/// Quick fix for clear button not accepting a click event.
		/// </summary>
		private void _eraseButton_Click(object sender, EventArgs e)
		{
			// An empty search becomes LIKE '%%' on each string column, which removes the text
			// restriction.
			SearchOnText(string.Empty);
			_searchCed.Text = "";
			_searchCed.Focus();
		}

		private void _gridControl_SizeChanged(object sender, EventArgs e)
		{
			// Assigning the property to itself reruns the layout code for the new width. The value
			// read is item count > 1, not the combo's own Visible flag.
			ComboBoxVisible = ComboBoxVisible;
			_noneLink.Width = GridControl.Width;
		}

		/// <summary>
		/// Keeps the exception from kicking error on too long of string.
		/// </summary>
		private void _gridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
		{
			// A value the editor rejects is replaced by an empty string instead of raising an
			// error.
			e.IgnoreValue = true;
			e.Value = string.Empty;
		}

		/// <summary>
		/// Handle the SmartList keyboard activation
		/// </summary>
		private void _gridControl_ProcessGridKey(object sender, KeyEventArgs e)
		{
			int lastRowHandle = _gridView.RowCount - 1;
			if (!e.Control)
			{
				if (e.KeyData == Keys.Home)
				{
					_gridView.ClearSelection();
					_gridView.SelectRow(0);
					_gridView.MakeRowVisible(0, true);
					e.Handled = true;
				}
				else if (e.KeyData == Keys.End)
				{
					_gridView.ClearSelection();
					_gridView.SelectRow(lastRowHandle);
					_gridView.MakeRowVisible(lastRowHandle, true);
					e.Handled = true;
				}
			}
			
			if (e.KeyData == Keys.Escape)
			{
				_bgSearchText = string.Empty;
			}
		}

		private void _gridControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ShiftKey)
			{
				this._timer.Start();
			}

			DragMoveItemEventHandler dragMoveItem = this.DragMoveItem;
			// Alt with Up, Down, Home or End asks the handler to shift the selected items. Alt
			// with Left or Right is let through unhandled.
			if (!this._readOnly && e.Alt && this._dragMove && dragMoveItem != null && this._gridView.SelectedRowsCount > 0)
			{
				switch (e.KeyCode)
				{
					case Keys.Left:
					case Keys.Right:
						break;
					case Keys.Up:
						dragMoveItem(this, new DragMoveItemEventArgs(ItemShiftType.Up));
						e.Handled = true;
						break;
					case Keys.Down:
						dragMoveItem(this, new DragMoveItemEventArgs(ItemShiftType.Down));
						e.Handled = true;
						break;
					case Keys.Home:
						dragMoveItem(this, new DragMoveItemEventArgs(ItemShiftType.Top));
						e.Handled = true;
						break;
					case Keys.End:
						dragMoveItem(this, new DragMoveItemEventArgs(ItemShiftType.Bottom));
						e.Handled = true;
						break;
				}
			}
		}

		private void _gridControl_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.ShiftKey)
			{
				this._timer.Stop();
			}
		}

		private void _timer_Tick(object sender, EventArgs e)
		{
			// While Shift is held, this timer polls Home and End. The 0x8000 bit means the key is
			// down. The selection then extends from the first selected row to the top or bottom.
			int[] selRows = this._gridView.GetSelectedRows();
			int anchor = 0;
			int lastRowHandle = this._gridView.RowCount - 1;

			if (selRows != null && selRows.Length > 0)
			{
				anchor = selRows[0];
			}

			short state = User32.GetKeyState(36); //home key
			if ((state & 0x8000) == 0x8000)
			{
				this._gridView.ClearSelection();
				this._gridView.SelectRange(0, anchor);
				this._gridView.MakeRowVisible(0, true);
			}

			state = User32.GetKeyState(35); //end key
			if ((state & 0x8000) == 0x8000)
			{
				this._gridView.ClearSelection();
				this._gridView.SelectRange(anchor, lastRowHandle);
				this._gridView.MakeRowVisible(lastRowHandle, true);
			}

		}
		#endregion

		private void SelectionGrid_ContextMenuChanged(object sender, EventArgs e)
		{
			// Redirect contextmenu
			if (this.ContextMenu != null)
			{
				// An assigned ContextMenu is moved to _contextMenu and cleared on the control.
				// MouseUp shows it only when the click was not on the header.
				this._contextMenu = this.ContextMenu;
				this.ContextMenu = null;
			}
		}

		private void _gridContextMenu_Popup(object sender, EventArgs e)
		{
			_hideColMenuItem.Enabled = (_gridHitInfo.Column != null && !((_gridHitInfo.Column.Options & (ColumnOptions)1024) > 0));
		}

		private void _gridControl_Enter(object sender, EventArgs e)
		{
			ViewStyle hideSel = GridControl.Styles["HideSelectionRow"];
			hideSel.BackColor = System.Drawing.SystemColors.Highlight;
			hideSel.ForeColor = System.Drawing.SystemColors.HighlightText;
		}

		private void _gridControl_Leave(object sender, EventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			GridControl.BeginUpdate();
			ViewStyle hideSel = GridControl.Styles["HideSelectionRow"];

			if (_readOnly)
			{
				hideSel.BackColor = SystemColors.ControlDark;
				hideSel.ForeColor = SystemColors.HighlightText;
			}
			else
			{
				hideSel.BackColor = SystemColors.ControlDark;
				hideSel.ForeColor = SystemColors.WindowText;
			}
			GridControl.EndUpdate();
		}

		#region Nested Types
		/// <summary>
		/// This converts the system double-click time from milliseconds to ticks. For example, 500
		/// ms × 10000 = 5,000,000 ticks.
		/// </summary>
		private static readonly TimeSpan _doubleTime = new TimeSpan(SystemInformation.DoubleClickTime * TimeSpan.TicksPerMillisecond);
		#endregion

		private bool _allFull;

		protected PersistentRepository persistentRepository1;
		protected RepositoryItemCheckEdit _repositoryItemCheckEdit;
		protected RepositoryItemTextEdit _repositoryItemTextEdit;

		protected GridControl _gridControl;
		protected ColumnEditor _searchCed;
		protected GridView _gridView;
		private Panel _controlPnl;
		private LinkLabel _noneLink;

		public ContextMenuStrip GridHeaderContextMenuStrip;
		public ToolStripMenuItem RestoreColumnDefaultsMenuItem;
		public ToolStripMenuItem HideColumnMenuItem;
		public ToolStripMenuItem ShowAllColumnsMenuItem;

		private bool _alreadyDragging;

		ContextMenu _gridContextMenu;
		ContextMenu _contextMenu;
		MenuItem _restColDefMenuItem;
		MenuItem _hideColMenuItem;
		MenuItem _showAllColMenuItem;
		GridHitInfo _gridHitInfo;

		/// <summary>
		/// This view doc contains the original state of the control
		/// </summary>
		private ViewDoc _originalState;
		/// <summary>
		/// This view doc contains the current state of the control
		/// </summary>
		private ViewDoc _savedState;

		private ThemableButton _eraseButton;
	}
}
