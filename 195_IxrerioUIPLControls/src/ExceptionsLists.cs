/*
 * Shows the plan's exception lists in a one-column grid and, below it, an ExceptionsCntrl with the
 * details of the focused list. Initialize wires events and calls GetFreshData, whose BuildList
 * walks a cursor held in _ctxt._primary and binds the results, held in _taxListsList, to the grid.
 * Add, delete, duplicate, copy and cut all go through _plDataMod inside PrepareUndo and undo
 * groups, then refresh the grid. Focusing a row reopens _ctxt._primary on that list, and in-grid
 * renames are written through that cursor. When a name clashes, the rename takes the alternative
 * name that the data module offers. GetScreenState and SetScreenState save and restore selection
 * and focus through _plPath.ScreenState.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

using Core.Sys;
using Core.Data;
using Core.Sys.Drawing;
using Core.Data.Res;
using Core.MP;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Core.Rpt.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.PL;
using Ixrerio.UI.PLControls;

using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;


namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Fields such as _plDataMod, _ctxt, _lastRes, _readOnly, _plDelegates and the grid editors are
	/// not declared here, so they come from PLScreen or its bases.
	/// </summary>
	public class ExceptionsLists : PLScreen
	{
		//Focus this bad boy after a new tax list is added
		internal static bool _focus = false;

		#region Local Members

		DevExpress.XtraGrid.Columns.GridColumn _taxName;
		private System.Windows.Forms.Button _delTaxList;
		private System.Windows.Forms.Button _addTaxList;
		private DevExpress.XtraGrid.GridControl _taxListTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _taxListView;

		/// <summary>
		/// Bound to the grid as its DataSource; BuildList, AddTaxList and DuplicateTaxLists append
		/// the lists they open or create.
		/// </summary>
		List<ExceptionsDoc> _taxListsList;
		/// <summary>
		/// Name last accepted for the focused list; CellValueChanged puts it back when the cell is
		/// blanked, and the rename logic compares duplicate results against it.
		/// </summary>
		string _lastTax;
		/// <summary>
		/// Last key pressed in the name editor; Backspace changes how a duplicate rename is
		/// trimmed.
		/// </summary>
		Keys _lastKey;
		/// <summary>
		/// Length of the selected tail of the name after the last change, used as the trim count on
		/// Backspace.
		/// </summary>
		int _lastSelLength;

		private ExceptionsCntrl _exceptionsCntrl;
		/// <summary>
		/// Guard set while _textEdit_ValueChanged writes the name and reopens the editor itself, so
		/// the change events it raises return at once.
		/// </summary>
		bool _updateName;

		#endregion Local Members

		#region Constructor/Destructor, Component Designer
		//======================================================================
		public ExceptionsLists () 
		{
			//This call is required by the Windows.Forms Designer.
			InitializeComponent();
			LanguageReplacer.Replace(this);
			this._exceptionsCntrl.ExceptionsCntrlChanged += new EventHandler(this.ExceptionsCntrlChanged);
		}

		private void ExceptionsCntrlChanged(object sender, EventArgs e)
		{
			// Any edit made in the detail control marks the plan data as changed.
			_plDataMod.Changed = true;
		}

		protected override void SetInheritedEvents()
		{
			// Both the view's KeyDown and the grid's ProcessGridKey go to the same base key
			// handler, along with the base sort and mouse handlers.
			this._taxListView.EndSorting += new System.EventHandler(this.GridView_EndSorting);
			_taxListView.BeforeSort += new System.EventHandler(this.GridView_BeforeSort);
			this._taxListView.KeyDown         += new KeyEventHandler(this.Grid_ProcessGridKey);
			this._taxListTable.ProcessGridKey += new KeyEventHandler(this.Grid_ProcessGridKey);
			this._taxListTable.MouseDown      += new MouseEventHandler(this.Grid_MouseDown);
			this._taxListTable.MouseMove      += new MouseEventHandler(this.Grid_MouseMove);
			this._taxListTable.MouseUp        += new MouseEventHandler(this.Grid_MouseUp);
		}

		/// <summary> Initialize this switcher instance </summary>
		//======================================================================
		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			// Runs first so that _plDataMod, _plDelegates and the read-only state exist before the
			// steps below use them.
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			SetColumnHeadings();
			this._exceptionsCntrl.ViewExceptionEvent += new ExceptionsCntrl.ViewExceptionChangedHandler(_taxableDefaultsCntrl_ViewExceptionEvent);
			// One-shot handler: Application_Idle removes itself on its first run.
			Application.Idle += new EventHandler (Application_Idle);
			// Must exist before GetFreshData, since BuildList adds to it.
			this._taxListsList                = new System.Collections.Generic.List<ExceptionsDoc>();
			// Names typed in the grid are capped at 40 characters.
			this._textEdit.Properties.MaxLength = 40;
			this._lastTax                       = "";
			// Sets _readOnly before GetFreshData, because BuildList reads it to enable the Delete
			// button.
			this.SetReadOnly();
			this.GetFreshData();
		}

		/// <summary> Set all required column heading texts </summary>
		//======================================================================
		private void SetColumnHeadings()
		{
			_taxName.Caption = Ixrerio.Data.Res.RS.PLC_CH_EXCEPTION_NAME; 
		}

		/// <summary> Set local ReadOnly flag and control Enabled status </summary>
		//======================================================================
		public override void SetReadOnly ()
		{
			base.SetReadOnly();
			this._addTaxList.Enabled = !_readOnly;
			this._delTaxList.Enabled = !_readOnly;
			if (_readOnly) 
			{
				// In read-only mode, expanding and collapsing grid groups is turned off; otherwise
				// it is turned back on.
				_taxListView.BehaviorOptions &= ~DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowExpandCollapse;
			}
			else
			{
				_taxListView.BehaviorOptions |= DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowExpandCollapse;
			}
		}

		#region Clipboard

		//======================================================================
		protected override bool GridCanCopy(GridView view)
		{
			// This grid allows every clipboard action, and the overrides that follow send other
			// views to the base class.
			if (view == this._taxListView) return true;
			return base.GridCanCopy(view);
		}

		//======================================================================
		protected override bool GridCanCut(GridView view)
		{
			if (view == this._taxListView) return true;
			return base.GridCanCut(view);
		}

		//======================================================================
		protected override bool GridCanDelete(GridView view)
		{
			if (view == this._taxListView) return true;
			return base.GridCanDelete(view);
		}

		//======================================================================
		protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
		{
			if (view == this._taxListView) return true;
			return base.GridCanPaste(view, pasteDoc);
		}

		//======================================================================
		protected override bool GridCanDuplicate(GridView view)
		{
			if (view == this._taxListView) return true;
			return base.GridCanDuplicate(view);
		}

		//======================================================================
		protected override TransferContainerDoc GridCopy(GridView view)
		{
			if (view == this._taxListView) 
			{
				_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_COPYING_TAX_LISTS);
				return this.CopyTaxLists(false);
			}
			return base.GridCopy(view);
		}

		//======================================================================
		protected override TransferContainerDoc GridCut(GridView view)
		{
			if (view == this._taxListView) 
			{
				_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_CUTTING_TAX_LISTS);
				return this.CopyTaxLists(true);
			}
			return base.GridCut(view);
		}

		//======================================================================
		protected override bool GridDelete(GridView view)
		{
			if (view == this._taxListView)
			{
				_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_DELETING_TAX_LISTS);
				// Returns true however many lists DelTaxList actually removed.
				this.DelTaxList();
				return true;
			}
			else
			{
				return base.GridDelete(view);
			}
		}

		//======================================================================
		protected override bool GridDuplicate(GridView view)
		{
			if (view == this._taxListView)
			{
				_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_DUPING_TAX_LISTS);
				return this.DuplicateTaxLists();
			}
			else
			{
				return base.GridDuplicate(view);
			}
		}

		//======================================================================
		protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
		{
			// A paste can add lists, so the whole grid is rebuilt from the data module.
			this.BuildList();
		}

		#endregion Clipboard

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		//======================================================================
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Drops the bound list and the detail-control change handler when disposing.
				if(this._taxListsList != null)
				{
					this._taxListsList.Clear();
					this._taxListsList = null;
				}
				if(this._exceptionsCntrl != null)
				{
					this._exceptionsCntrl.ExceptionsCntrlChanged -= new EventHandler(this.ExceptionsCntrlChanged);
				}
			}
			base.Dispose( disposing );
		}

		#endregion Constructor/Destructor, Component Designer

		#region Windows Form Designer generated code
		//======================================================================
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionsLists));
			this._taxListTable = new DevExpress.XtraGrid.GridControl();
			this._taxListView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._taxName = new DevExpress.XtraGrid.Columns.GridColumn();
			this._delTaxList = new System.Windows.Forms.Button();
			this._addTaxList = new System.Windows.Forms.Button();
			this._exceptionsCntrl = new Ixrerio.UI.PLControls.ExceptionsCntrl();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListView)).BeginInit();
			this.SuspendLayout();
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.AutoHeight = false;
			this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textEdit.Properties.ContextMenu = null;
			this._textEdit.Properties.HideSelection = false;
			this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Simple;
			this._textEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((((DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.Clickable))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
			this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Optimized;
			this._textEdit.ValueChanged += new System.EventHandler(this._textEdit_ValueChanged);
			this._textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textEdit_KeyDown);
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._rateEdit.Properties.ContextMenu = null;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Simple;
			this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Optimized;
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._dollarEdit.Properties.ContextMenu = null;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Simple;
			this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Optimized;
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textROEdit.Properties.ContextMenu = null;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.Simple;
			this._textROEdit.Properties.ReadOnly = true;
			this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Optimized;
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Left;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			this._checkEdit.Properties.ContextMenuStrip = null;
			this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Optimized;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(584, 416);
			// 
			// _taxListTable
			// 
			this._taxListTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._taxListTable.ContextMenuStrip = this._gridMenu;
			this._taxListTable.EditorsRepository = this._plRepository;
			this._taxListTable.Location = new System.Drawing.Point(5, 5);
			this._taxListTable.MainView = this._taxListView;
			this._taxListTable.Name = "_taxListTable";
			this._taxListTable.Size = new System.Drawing.Size(598, 150);
			this._taxListTable.TabIndex = 1;
			this._taxListTable.Text = "Tax Item Lists";
			this._taxListTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Interactive;
			// 
			// _taxListView
			// 
			this._taxListView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((((((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowSort | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.LeftTabControl) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.RightTabControl) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.RightTabEditVertical) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.LeftTabAutoEdit) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.RightTabAutoEdit) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowExpandCollapse) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.MoveGroupDown)));
			this._taxListView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.NoBorder;
			this._taxListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._taxName});
			this._taxListView.DefaultEdit = this._textEdit;
			this._taxListView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._taxListView.DoubleClickEdit = true;
			this._taxListView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._taxListView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
			this._taxListView.GroupPanelText = "";
			this._taxListView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._taxListView.MenuOptions = 0;
			this._taxListView.Name = "_taxListView";
			this._taxListView.SelectionAnchorRowHandle = -999999;
			this._taxListView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			this._taxListView.UseDisabledBackColor = true;
			this._taxListView.VertScrollTipFieldName = null;
			this._taxListView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			this._taxListView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.RowBorderDouble | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowDisabledBackColor) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowFooter) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowGroupPanel)));
			this._taxListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._taxListView_FocusedRowChanged);
			this._taxListView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._taxListView_CellValueChanged);
			// 
			// _taxName
			// 
			this._taxName.BorderStyle = new DevExpress.Utils.ViewStyle("Style615", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(((((((((DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.Clickable))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxName.Caption = "Taxable Default Name";
			this._taxName.ColumnEdit = this._textEdit;
			this._taxName.FieldName = "Name";
			this._taxName.FilterInfo = columnFilterInfo3;
			this._taxName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Default;
			this._taxName.Name = "_taxName";
			this._taxName.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInExpressionEditor) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanFiltered)));
			this._taxName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxName.VisibleIndex = 0;
			this._taxName.Width = 700;
			// 
			// _delTaxList
			// 
			this._delTaxList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._delTaxList.ContextMenu = this._emptyMenu;
			this._delTaxList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._delTaxList.Location = new System.Drawing.Point(615, 34);
			this._delTaxList.Name = "_delTaxList";
			this._delTaxList.Size = new System.Drawing.Size(75, 23);
			this._delTaxList.TabIndex = 3;
			this._delTaxList.Text = "Delete";
			this._delTaxList.Click += new System.EventHandler(this._delTaxList_Click);
			// 
			// _addTaxList
			// 
			this._addTaxList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addTaxList.ContextMenu = this._emptyMenu;
			this._addTaxList.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addTaxList.Location = new System.Drawing.Point(615, 5);
			this._addTaxList.Name = "_addTaxList";
			this._addTaxList.Size = new System.Drawing.Size(75, 23);
			this._addTaxList.TabIndex = 2;
			this._addTaxList.Text = "Add...";
			this._addTaxList.Click += new System.EventHandler(this._addTaxList_Click);
			// 
			// _exceptionsCntrl
			// 
			this._exceptionsCntrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._exceptionsCntrl.AutoScroll = true;
			this._exceptionsCntrl.Enabled = false;
			this._exceptionsCntrl.Location = new System.Drawing.Point(0, 161);
			this._exceptionsCntrl.Margin = new System.Windows.Forms.Padding(0);
			this._exceptionsCntrl.MaximumSize = new System.Drawing.Size(740, 310);
			this._exceptionsCntrl.Name = "_execptionssCntrl";
			this._exceptionsCntrl.Size = new System.Drawing.Size(735, 310);
			this._exceptionsCntrl.TabIndex = 50;
			this._exceptionsCntrl.VerticalSpacing = 2;
			// 
			// ExceptionsLists
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.ContextMenu = this._emptyMenu;
			this.Controls.Add(this._taxListTable);
			this.Controls.Add(this._delTaxList);
			this.Controls.Add(this._addTaxList);
			this.Controls.Add(this._exceptionsCntrl);
			this.Name = "ExceptionsLists";
			this.Size = new System.Drawing.Size(723, 287);
			this.Controls.SetChildIndex(this._exceptionsCntrl, 0);
			this.Controls.SetChildIndex(this._addTaxList, 0);
			this.Controls.SetChildIndex(this._delTaxList, 0);
			this.Controls.SetChildIndex(this._taxListTable, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._taxListView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Windows Form Designer generated code

		#region Overrides

		#region Misc

		//======================================================================
		private TransferContainerDoc CopyTaxLists(bool cut)
		{
			// Row handles are sorted then reversed, so names go to CopyExceptions from the highest
			// row down; a selection {4,1,7} becomes {7,4,1}.
			int[] row_sel = _taxListView.GetSelectedRows();
			Array.Sort(row_sel);
			Array.Reverse(row_sel);
			int selCount = row_sel.Length;
			string[] lists = new string[selCount];
			for (int i = 0;i < selCount;i++)
			{
				ExceptionsDoc exp = (ExceptionsDoc) _taxListView.GetRow(row_sel[i]);
				lists[i] = exp.Name;
			}
			TransferContainerDoc outDoc;
			_plDataMod.CopyExceptions(lists, out outDoc, cut);
			// For a cut, the grid is rebuilt from the data module so it shows what CopyExceptions
			// left.
			if (cut)
			{
				BuildList();
			}
			return outDoc;
		}

		//======================================================================
		private bool DuplicateTaxLists()
		{
			bool dupinated = false;
			ExceptionsDoc taxList = null;
			int[] row_sel = _taxListView.GetSelectedRows();
			int selCount = row_sel.Length;

			List<string> dupedTaxLists = new List<string>();

			// All duplicates form one undo group; the flag passed is true once 20 or more rows are
			// selected.
			PrepareUndo();

			_plDataMod.UndoGroupBegin(selCount >= 20);

			// row_sel was read before this, so clearing the selection leaves the handles in use;
			// SetSelNFocus later selects the new copies instead.
			_taxListView.ClearSelection();

			_ctxt.ClosePrimary();

			for (int i = 0; i < selCount; i++)
			{
				ExceptionsDoc eDoc = _taxListView.GetRow(row_sel[i]) as ExceptionsDoc;
				// A failed duplicate warns and goes on with the rest. The last successful copy,
				// the last name in dupedTaxLists, gets the focus below.
				_lastRes = _plDataMod.DuplicateExceptions(eDoc.Name, out taxList);
				if (_lastRes == null)
				{
					dupedTaxLists.Add(taxList.Name);
					_taxListsList.Add(taxList);
					dupinated = true;
				}
				else
				{
					MessageBoxOld.Warning(this.ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CANT_DUP_TAX_LIST(eDoc.Name));
				}
			}
			_plDataMod.UndoGroupEnd();

			if (dupinated)
			{
				// Only when at least one copy was made is the grid refreshed and every copy
				// selected.
				_taxListTable.RefreshDataSource();
				_taxListView.LayoutChanged();
				PLCommon.SetSelNFocus(_taxListView, _taxName.FieldName, dupedTaxLists.ToArray(), dupedTaxLists[dupedTaxLists.Count - 1]);
			}
			return dupinated;
		}
		
		//======================================================================
		public override void SwitchScreen(PLPath plPath)
		{
			this._taxListView.CloseEditor();
			base.SwitchScreen(plPath);
		}

		//======================================================================
		public override void GetFreshData()
		{
			this.BuildList();
			this.CheckRestoreScreenState();
		}

		//======================================================================
		private void BuildList()
		{
			// The wait indicator is shown until the using block ends, including when the status
			// message is cleared.
			using (new WaitIndicator())
			{
				this._plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_BUILDING_TAX_LIST);
			
				PLCommon.ClearGridNData(this._taxListView);
				this._ctxt.ClosePrimary();

				// OpenExceptions positions the primary cursor on the first list; the loop reads
				// each list's contents while PrimCtxt() is true, and OpenNext advances the same
				// cursor.
				this._lastRes = this._plDataMod.OpenExceptions(out this._ctxt._primary, null, null);
				while (this.PrimCtxt())
				{
					ExceptionsDoc taxList = this._plDataMod.GetExceptions(this._ctxt._primary).Contents;
					this._taxListsList.Add(taxList);
					this._lastRes = this._plDataMod.OpenNext(ref this._ctxt._primary, null);
				}
				// With no lists the DataSource is left unset and Delete is turned off.
				if (this._taxListsList.Count > 0)
				{
					this._taxListTable.DataSource = this._taxListsList;
					this._taxListTable.RefreshDataSource();
					_taxListView.LayoutChanged();
					this._delTaxList.Enabled = !_readOnly;
				}
				else
				{
					this._delTaxList.Enabled = false;
				}
				this._plDelegates.StatusMsg("");
			}
		}

		//======================================================================
		private void AddTaxList()
		{
			this.PrepareUndo();

			string newTaxList = PLCommon.NEW_EXCEPTION_LIST_STR;

			this._taxListView.ClearSelection();

			this._ctxt.ClosePrimary();
			// The new list is created through the primary cursor, so on success that cursor points
			// at it.
			this._lastRes = this._plDataMod.AddExceptions(out this._ctxt._primary, newTaxList);
			// On a duplicate name, retries with the alternative that the DuplicateException
			// offers, at most 10 times; success needs a null result and an open primary cursor.
			for (int i = 0; this._lastRes != null && i < 10; i++)
			{
				ContextResult.ErrorNumber ecode = this._lastRes._errorNumber;
				if (ecode == ContextResult.ErrorNumber.Duplicate)
				{
					newTaxList = ((DuplicateException) this._lastRes._exception).AlternativeCode;
					this._lastRes = this._plDataMod.AddExceptions(out this._ctxt._primary, newTaxList);
				}
			}
			if (this._lastRes == null && this.PrimCtxt())
			{
				Exception_Context eCtxt = this._plDataMod.GetExceptions(this._ctxt._primary);
				this._taxListsList.Add(eCtxt.Contents);
			}
			else
			{
				MessageBoxOld.Warning(this.ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CANT_ADD_TAX_LIST);
			}
			if (this._taxListsList.Count > 0)
			{
				this._taxListTable.DataSource = this._taxListsList;
				this._taxListTable.RefreshDataSource();

				// newTaxList holds the name finally accepted, possibly an alternative; the row is
				// selected and its editor opened with all text selected so typing replaces it.
				PLCommon.SetSelNFocus(this._taxListView, this._taxName.FieldName, new string[] {newTaxList}, newTaxList);
				_taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(_taxName.Name);
				this._taxListTable.Focus();
				this._taxListView.ShowEditor();
				this._taxListView.ActiveEditor.SelectAll();

				this._lastTax       = newTaxList;
				// Seeds the rename state that _textEdit_ValueChanged uses for the Backspace trim.
				this._lastSelLength = newTaxList.Length - PLCommon.NEW_TAX_LIST_STR.Length;

				this._delTaxList.Enabled = !_readOnly;
			}
		}

		//======================================================================
		private void DelTaxList()
		{
			// Both cursors are closed because the focused list may be among those deleted.
			this._ctxt.ClosePrimary();
			this._ctxt.CloseTemp();

			int[] row_sel;
			int selCount;
			int maxLoc;
			// Returns without change when GetGridSel reports no usable selection; maxLoc later
			// lets PostDelSel place the selection after the removed rows.
			if (!PLCommon.GetGridSel(this._taxListView, out row_sel, out selCount, out maxLoc)) return;

			List<int> sellst = new List<int>();

			this.PrepareUndo();
			
			this._taxListView.ClearSelection();
			this._taxListView.FocusedRowHandle = 0;
			this._plDataMod.UndoGroupBegin(false);

			List<string> nodelete = new List<string>();

		    for (int i = 0; i < selCount; i++)
			{
				ExceptionsDoc eDoc = (ExceptionsDoc) this._taxListView.GetRow(row_sel[i]);
			    this._lastRes = this._plDataMod.OpenExceptions(out this._ctxt._temp, null, name: eDoc.Name);

			    // Lists in use are skipped and named together in a single warning, one name per
			    // line.
			    if (_plDataMod.GetExceptions(this._ctxt._temp).IsInUse)
			    {
			        nodelete.Add(eDoc.Name);
			    }
			    else
			    {
			        this._plDataMod.DeleteCurrent(ref this._ctxt._temp);
			        // Only handles of rows actually deleted go to PostDelSel.
			        sellst.Add(row_sel[i]);
			    }
			    // The temp cursor is closed on each pass so the next OpenExceptions starts fresh.
			    this._ctxt.CloseTemp();
			}

			this._plDataMod.UndoGroupEnd();

			PLCommon.PostDelSel(this._taxListView, maxLoc, sellst);
			if (this._taxListView.RowCount == 0)
			{
				_delTaxList.Enabled = false;
			}

			if (nodelete.Count > 0)
			{
			    string msg = String.Join("\n", nodelete.ToArray());
                MessageBoxOld.Warning(this.ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CUR_IN_USE(msg));
		    }

			if (!this.PrimCtxt() && this._taxListView.RowCount > 0)
			{
				_taxListView.ResetFocusedRow();
			}
		}

		#endregion Misc

		#region Events

		//======================================
		private void _addTaxList_Click(object sender, System.EventArgs e)
		{
			AddTaxList();
		}

		//======================================
		private void _delTaxList_Click(object sender, System.EventArgs e)
		{
			DelTaxList();
		}

		//======================================
		private void _taxListView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// The detail control saves edits to the previous list before it is loaded with the new
			// one; the primary cursor is then reopened on the focused list for renames.
			this._ctxt.ClosePrimary();
			if (this._taxListView.RowCount > 0)
			{
				ExceptionsDoc taxableDefault = (ExceptionsDoc) this._taxListView.GetRow(e.FocusedRowHandle);
				if (taxableDefault != null)
				{
					this._exceptionsCntrl.Save();
					this._lastTax    = taxableDefault.Name;

					this._lastRes = this._plDataMod.OpenExceptions(out this._ctxt._primary, null, taxableDefault.Name);
					// Loads the detail control with the jurisdictions' exception items, the
					// focused list and the read-only flag.
					this._exceptionsCntrl.Initialize(Xm8State, this._plDataMod.PL.PLDoc.Jurisdictions.ExceptionItemsList, taxableDefault, _readOnly, false);
					
					this._exceptionsCntrl.Enabled = true;
				}
			}
			else
			{
				// With no rows left, the detail control is emptied and disabled.
				this._exceptionsCntrl.RemoveAllControls();
				this._exceptionsCntrl.Enabled = false;
			}
		}

		//======================================
		private void _textEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyDown fires before ValueChanged, so the handler below sees the key that caused the
			// change.
			this._lastKey = e.KeyCode;
		}

		//======================================
		private void _textEdit_ValueChanged(object sender, EventArgs e)
		{
			// Blank text is ignored here; CellValueChanged restores the old name once the edit is
			// committed.
			if (this._updateName || !this.PrimCtxt()) return;

			ExceptionsDoc taxableDefault         = (ExceptionsDoc) _taxListView.GetRow(_taxListView.FocusedRowHandle);
			DevExpress.XtraEditors.TextEdit edit = (DevExpress.XtraEditors.TextEdit) sender;
			if (taxableDefault     == null ||
				edit               == null ||
				edit.Text.Trim().Length == 0) return;

			string newTaxList = edit.Text;

			this.PrepareUndo();

			// SetName returns null when the name is accepted; only a Duplicate result changes the
			// name shown.
			this._lastRes = this._plDataMod.GetExceptions(this._ctxt._primary).SetName(newTaxList);
			if (this._lastRes != null)
			{
				ContextResult.ErrorNumber ecode = this._lastRes._errorNumber;
				if (ecode == ContextResult.ErrorNumber.Duplicate)
				{
					string altTax = ((DuplicateException) this._lastRes._exception).AlternativeCode;
					string corTax = ((DuplicateException) this._lastRes._exception).OldCode;

					newTaxList = altTax;
					// When the clash comes back to the previous name and the key was Backspace,
					// the last _lastSelLength + 1 characters are cut from the alternative: for
					// length 10 and _lastSelLength 3, Remove(6, 4) keeps the first 6 characters.
					if (altTax == this._lastTax || corTax == this._lastTax)
					{
						if (this._lastKey == Keys.Back)
						{
							// Exception tax names have a trailing format, thus if we are doing a backspace
							// delete when an exception is detected the trailing format should be removed
							// from the edit value.

							newTaxList = newTaxList.Remove(newTaxList.Length - (this._lastSelLength + 1), this._lastSelLength + 1);
						}
					}

					// After trimming, the name is tried once more and, if it is still a duplicate,
					// the new alternative is taken without further checks; if trimming left
					// nothing, altTax is written instead.
					if (newTaxList.Length > 0)
					{
						this._lastRes = this._plDataMod.GetExceptions(this._ctxt._primary).SetName(newTaxList);
						if (this._lastRes != null &&
							this._lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
						{
							newTaxList = ((DuplicateException) this._lastRes._exception).AlternativeCode;
							this._lastRes = this._plDataMod.GetExceptions(this._ctxt._primary).SetName(newTaxList);
						}
					}
					else
					{
						this._lastRes = this._plDataMod.GetExceptions(this._ctxt._primary).SetName(altTax);
					}

					// selStart becomes the length of the prefix shared by the typed text and the
					// accepted name: typed "Abc" and accepted "Abd 1" give selStart 2 and a
					// selection length of 3.
					int selStart = 0;
					for (; selStart < newTaxList.Length; selStart++)
					{
						if (selStart >= edit.Text.Length ||
							edit.Text[selStart] != newTaxList[selStart])
						{
							break;
						}
					}
					// Writing the row name and reopening the editor raises ValueChanged again,
					// which the guard turns into a no-op.
					this._updateName            = true;
					taxableDefault.Name = newTaxList;
					_taxListView.LayoutChanged();
					this._taxListView.ShowEditor();
					edit.SelectionStart  = selStart;
					edit.SelectionLength = newTaxList.Length - selStart;
					this._updateName     = false;
				}
			}
			// Saved for the next change, which compares duplicates against them.
			this._lastTax       = newTaxList;
			this._lastSelLength = edit.SelectionLength;
		}

		//======================================
		private void _taxableDefaultsCntrl_ViewExceptionEvent(ExceptionDoc tdDoc, string exceptionName)
		{
			// Tears this screen down and closes all cursors before going to the exception items
			// list node in the tree.
			Die();
			this._ctxt.CloseAll();
			string nodePath = PLPath.GetTreePath(this._plDataMod, ScreenType.ExceptionItemsList);
			this._plDelegates.Navigate(new PLPath(this._plDataMod, nodePath, ScreenType.ExceptionItemsList));
		}

		//======================================================================
		public override void GetScreenState()
		{
			// Stores the active control, the selected and focused list names and the focused
			// column, defaulting to the name column.
			TaxableDefaultListScrState scrState = new TaxableDefaultListScrState();
			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			PLCommon.GetSelNFocus(this._taxListView, this._taxName.FieldName, out scrState.SelLists, out scrState.FocusList);
			scrState.ListCol = this._taxListView.FocusedColumn != null ? 
				this._taxListView.FocusedColumn.Name : this._taxName.Name;
			this._plPath.ScreenState = scrState;
		}

		//======================================================================
		public override void SetScreenState()
		{
			// Any other kind of saved state is left to the base class.
			if (!(this._plPath.ScreenState is TaxableDefaultListScrState))
			{
				base.SetScreenState();
				return;
			}
			TaxableDefaultListScrState scrState = (TaxableDefaultListScrState) this._plPath.ScreenState;
			string focList = scrState.FocusList;
			string[] selLists = scrState.SelLists;
			// RedoKey replaces the focused name both in the selection and as the focus, then is
			// cleared so it applies once: {"A","B"} with focus "B" and RedoKey "C" becomes
			// {"A","C"} with focus "C".
			if (scrState.RedoKey != null)
			{
				int count = selLists.Length;
				for (int i = 0;i < count;i++)
				{
					if (selLists[i] == focList) selLists[i] = scrState.RedoKey;
				}
				focList             = scrState.RedoKey;
				scrState.RedoKey    = null;
			}
			PLCommon.SetSelNFocus(this._taxListView, this._taxName.FieldName, selLists, focList);
			if (scrState.ListCol != null)
			{
				_taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(scrState.ListCol);
			}
			SetFocusControl(scrState.FocusCtl);
		}

		//======================================
		private void _taxListView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (e.Column == this._taxName)
			{
				ExceptionsDoc txDef = (ExceptionsDoc) this._taxListView.GetRow(e.RowHandle);
				// A name left blank or all spaces reverts to the last accepted one.
				if (txDef.Name.Trim().Length == 0)
				{
					txDef.Name = this._lastTax;
					_taxListView.LayoutChanged();
				}
			}
		}

		#endregion Events

		//======================================
		void Application_Idle (object sender, EventArgs e)
		{
			Application.Idle -= new EventHandler (Application_Idle);
			// Nothing is done once the screen is being disposed.
			if (_disposing) return;

			// _focus is static, so it is shared by every instance and reset after one screen uses
			// it.
			if (_focus)
			{
				ActiveControl = _taxListTable;
				_taxListView.FocusedColumn = this._taxName;
				// Opens the name editor with all text selected, then gives focus back to the grid
				// control.
				_taxListView.ShowEditor();
				DevExpress.XtraEditors.TextEdit edit = _taxListView.ActiveEditor as DevExpress.XtraEditors.TextEdit;
				if (edit != null)
				{
					edit.Focus();
					edit.SelectAll();
				}
				this._taxListTable.Focus();
				_focus = false;
			}
		}

		#endregion Overrides
	}
}
