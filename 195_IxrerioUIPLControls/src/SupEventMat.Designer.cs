using System;

using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

namespace Ixrerio.UI.PLControls
{
	partial class SupEventMat
	{
		private DevExpress.XtraGrid.Columns.GridColumn _sptCode;
		private DevExpress.XtraGrid.Columns.GridColumn _sptDesc;
		private DevExpress.XtraGrid.Columns.GridColumn _sptPercent;
		private Button _addSpt;
		private Button _deleteSpt;
		private DevExpress.XtraGrid.GridControl _itemTable;
		private Label _itemLbl;
		private DevExpress.XtraGrid.Columns.GridColumn _itemCode;
		private DevExpress.XtraGrid.Columns.GridColumn _itemDesc;
		private DevExpress.XtraGrid.Columns.GridColumn _itemAct;
		private Button _editItem;
		private DevExpress.XtraGrid.GridControl _sptTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _sptView;
		private DevExpress.XtraGrid.Views.Grid.GridView _itemView;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _desc;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _code;
		private DevExpress.XtraGrid.Columns.GridColumn _itemPrice;
		private GridSearchField _itemGSearch;
		private GridSearchField _sptGSearch;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SupEventMat));
			this._sptTable = new DevExpress.XtraGrid.GridControl();
			this._sptView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._sptCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._code = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._sptDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this._desc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this._sptPercent = new DevExpress.XtraGrid.Columns.GridColumn();
			this._addSpt = new System.Windows.Forms.Button();
			this._deleteSpt = new System.Windows.Forms.Button();
			this._itemTable = new DevExpress.XtraGrid.GridControl();
			this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemLbl = new System.Windows.Forms.Label();
			this._editItem = new System.Windows.Forms.Button();
			this._itemGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			this._sptGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			((System.ComponentModel.ISupportInitialize)this._textEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._rateEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._dollarEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._textROEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._checkEdit).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._timer).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._sptTable).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._sptView).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._code).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._desc).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._itemTable).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._itemView).BeginInit();
			this.SuspendLayout();
			// 
			// _plRepository
			// 
			this._plRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._desc,
            this._code});
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.ReadOnly = true;
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Center;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(591, 431);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _sptTable
			// 
			this._sptTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._sptTable.ContextMenuStrip = this._gridMenu;
			this._sptTable.EditorsRepository = this._plRepository;
			this._sptTable.Location = new System.Drawing.Point(4, 28);
			this._sptTable.MainView = this._sptView;
			this._sptTable.Name = "_sptTable";
			this._sptTable.Size = new System.Drawing.Size(500, 218);
			this._sptTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._sptTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._sptTable.TabIndex = 1;
			this._sptTable.Text = "Supporting Events";
			// 
			// _sptView
			// 
			this._sptView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.EnterMovesNextCell | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ImmediateEditor) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.OptimizedResizing) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.NavigateOutOfZeroRowWhenSingleMode) 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.SmartVertScrollBar)));
			this._sptView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._sptCode,
            this._sptDesc,
            this._sptPercent});
			this._sptView.DefaultEdit = this._textEdit;
			this._sptView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._sptView.DoubleClickEdit = true;
			this._sptView.GroupPanelText = "";
			this._sptView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._sptView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._sptView.Name = "_sptView";
			this._sptView.SelectionAnchorRowHandle = -999999;
			this._sptView.UseDisabledBackColor = true;
			this._sptView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((((((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowNewItemRow) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowHorzLines) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowVertLines) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnPanelRowHeightSizeable)));
			this._sptView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._sptView_FocusedRowChanged);
			this._sptView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._sptView_KeyDown);
			this._sptView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._sptView_CellValueChanged);
			// 
			// _sptCode
			// 
			this._sptCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style321", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._sptCode.Caption = "Code";
			this._sptCode.ColumnEdit = this._code;
			this._sptCode.FieldName = "SptCode";
			this._sptCode.Name = "_sptCode";
			this._sptCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm)));
			this._sptCode.SortIndex = 0;
			this._sptCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._sptCode.VisibleIndex = 0;
			this._sptCode.Width = 82;
			// 
			// _code
			// 
			this._code.Name = "_code";
			this._code.Properties.AllowFocused = false;
			this._code.Properties.AutoHeight = false;
			this._code.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._code.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._code.Properties.ContextMenuStrip = this._textBoxMenu;
			this._code.KeyDown += new System.Windows.Forms.KeyEventHandler(this._code_KeyDown);
			this._code.ValueChanged += new System.EventHandler(this._code_ValueChanged);
			this._code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._code_KeyPress);
			// 
			// _sptDesc
			// 
			this._sptDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style322", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._sptDesc.Caption = "Description";
			this._sptDesc.ColumnEdit = this._desc;
			this._sptDesc.FieldName = "Description";
			this._sptDesc.Name = "_sptDesc";
			this._sptDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm)));
			this._sptDesc.VisibleIndex = 1;
			this._sptDesc.Width = 427;
			// 
			// _desc
			// 
			this._desc.Name = "_desc";
			this._desc.Properties.AllowFocused = false;
			this._desc.Properties.AutoHeight = false;
			this._desc.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._desc.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _sptPercent
			// 
			this._sptPercent.BorderStyle = new DevExpress.Utils.ViewStyle("Style323", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._sptPercent.Caption = "Percent";
			this._sptPercent.ColumnEdit = this._rateEdit;
			this._sptPercent.FieldName = "Percent";
			this._sptPercent.FormatString = "0.000";
			this._sptPercent.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._sptPercent.Name = "_sptPercent";
			this._sptPercent.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm)));
			this._sptPercent.StyleName = "JustRight";
			this._sptPercent.VisibleIndex = 2;
			this._sptPercent.Width = 82;
			// 
			// _addSpt
			// 
			this._addSpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addSpt.ContextMenu = this._emptyMenu;
			this._addSpt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addSpt.Location = new System.Drawing.Point(514, 49);
			this._addSpt.Name = "_addSpt";
			this._addSpt.TabIndex = 2;
			this._addSpt.Text = "Add...";
			this._addSpt.Click += new System.EventHandler(this._addSpt_Click);
			// 
			// _deleteSpt
			// 
			this._deleteSpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._deleteSpt.ContextMenu = this._emptyMenu;
			this._deleteSpt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._deleteSpt.Location = new System.Drawing.Point(514, 78);
			this._deleteSpt.Name = "_deleteSpt";
			this._deleteSpt.TabIndex = 3;
			this._deleteSpt.Text = "Delete";
			this._deleteSpt.Click += new System.EventHandler(this._deleteSpt_Click);
			// 
			// _itemTable
			// 
			this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._itemTable.ContextMenuStrip = this._gridMenu;
			this._itemTable.EditorsRepository = this._plRepository;
			this._itemTable.Location = new System.Drawing.Point(4, 295);
			this._itemTable.MainView = this._itemView;
			this._itemTable.Name = "_itemTable";
			this._itemTable.Size = new System.Drawing.Size(500, 142);
			this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.HideSelection))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, (System.Drawing.Image)(null), System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._itemTable.TabIndex = 12;
			this._itemTable.Text = "Items Using Supporting Event";
			this._itemTable.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
			// 
			// _itemView
			// 
			this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.OptimizedResizing 
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.SmartVertScrollBar)));
			this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemAct,
            this._itemDesc,
            this._itemPrice});
			this._itemView.DefaultEdit = this._textEdit;
			this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._itemView.GroupPanelText = "";
			this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._itemView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._itemView.Name = "_itemView";
			this._itemView.SelectionAnchorRowHandle = -999999;
			this._itemView.UseDisabledBackColor = true;
			this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)((((((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowNewItemRow) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowHorzLines) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowVertLines) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator) 
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnPanelRowHeightSizeable)));
			this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
			this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
			// 
			// _itemCode
			// 
			this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style324", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemCode.Caption = "Code";
			this._itemCode.FieldName = "ItemCode";
			this._itemCode.Name = "_itemCode";
			this._itemCode.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.StopResizing) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm));
			this._itemCode.SortIndex = 0;
			this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._itemCode.VisibleIndex = 0;
			this._itemCode.Width = 120;
			// 
			// _itemAct
			// 
			this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style325", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemAct.Caption = "Act";
			this._itemAct.FieldName = "Activity";
			this._itemAct.Name = "_itemAct";
			this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm)));
			this._itemAct.StyleName = "JustCenter";
			this._itemAct.VisibleIndex = 1;
			this._itemAct.Width = 50;
			// 
			// _itemDesc
			// 
			this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style326", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemDesc.Caption = "Description";
			this._itemDesc.FieldName = "Description";
			this._itemDesc.Name = "_itemDesc";
			this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted 
            | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm)));
			this._itemDesc.VisibleIndex = 2;
			this._itemDesc.Width = 328;
			// 
			// _itemPrice
			// 
			this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style327", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, (System.Drawing.Image)(null), System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemPrice.Caption = "Price";
			this._itemPrice.FieldName = "Price";
			this._itemPrice.FormatString = "c";
			this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._itemPrice.Name = "_itemPrice";
			this._itemPrice.Options = (DevExpress.XtraGrid.Columns.ColumnOptions)((((DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted | DevExpress.XtraGrid.Columns.ColumnOptions.ShowCaption) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.StopResizing) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.UseInCustomizationForm));
			this._itemPrice.Width = 100;
			// 
			// _itemLbl
			// 
			this._itemLbl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._itemLbl.ContextMenu = this._emptyMenu;
			this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemLbl.Location = new System.Drawing.Point(9, 254);
			this._itemLbl.Name = "_itemLbl";
			this._itemLbl.Size = new System.Drawing.Size(583, 15);
			this._itemLbl.TabIndex = 10;
			this._itemLbl.Text = "Items Using Supporting Event";
			// 
			// _editItem
			// 
			this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._editItem.ContextMenu = this._emptyMenu;
			this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._editItem.Location = new System.Drawing.Point(514, 315);
			this._editItem.Name = "_editItem";
			this._editItem.TabIndex = 13;
			this._editItem.Text = "Edit...";
			this._editItem.Click += new System.EventHandler(this._editItem_Click);
			// 
			// _itemGSearch
			// 
			this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._itemGSearch.GridView = this._itemView;
			this._itemGSearch.Location = new System.Drawing.Point(4, 269);
			this._itemGSearch.Name = "_itemGSearch";
			this._itemGSearch.Size = new System.Drawing.Size(500, 23);
			this._itemGSearch.TabIndex = 11;
			// 
			// _sptGSearch
			// 
			this._sptGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._sptGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._sptGSearch.GridView = this._sptView;
			this._sptGSearch.Location = new System.Drawing.Point(4, 2);
			this._sptGSearch.Name = "_sptGSearch";
			this._sptGSearch.Size = new System.Drawing.Size(500, 23);
			this._sptGSearch.TabIndex = 0;
			// 
			// SupEventMat
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.Controls.Add(this._sptGSearch);
			this.Controls.Add(this._itemGSearch);
			this.Controls.Add(this._editItem);
			this.Controls.Add(this._itemLbl);
			this.Controls.Add(this._itemTable);
			this.Controls.Add(this._deleteSpt);
			this.Controls.Add(this._addSpt);
			this.Controls.Add(this._sptTable);
			this.DockPadding.All = 5;
			this.Name = "SupEventMat";
			this.Idle += new System.EventHandler(this.CmpSpt_Idle);
			this.Controls.SetChildIndex(this._sptTable, 0);
			this.Controls.SetChildIndex(this._addSpt, 0);
			this.Controls.SetChildIndex(this._deleteSpt, 0);
			this.Controls.SetChildIndex(this._itemTable, 0);
			this.Controls.SetChildIndex(this._itemLbl, 0);
			this.Controls.SetChildIndex(this._editItem, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			this.Controls.SetChildIndex(this._itemGSearch, 0);
			this.Controls.SetChildIndex(this._sptGSearch, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sptTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sptView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._code)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._desc)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
