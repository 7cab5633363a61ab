/*
 * Shows every item of the open price list in a sortable, searchable grid and lets the user edit,
 * delete, copy, cut or duplicate the selected items. UI events do not act directly: they push a
 * QCmds value onto _cmdQueue, and the Idle handler later runs DoCmds, which executes one command.
 * RefreshAll leads to GetFreshData, then BuildItemList, then FillItemTableDoc, which fills
 * _itemList from the data module while pumping messages. The _allStop flag is false only while a
 * fill runs; setting it during that time makes the fill loop stop. The focused row's item is kept
 * open in _ctxt._primary, and EditItem navigates from that context.
 */
namespace Ixrerio.UI.PLControls
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;

  using Core.Data;
  using Core.Interface.ITables;
  using Core.Sys;
  using Core.UI;

  using DevExpress.Utils;
  using DevExpress.XtraEditors.Repository;
  using DevExpress.XtraGrid;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraGrid.Views.Base;
  using DevExpress.XtraGrid.Views.Grid;
  using DevExpress.XtraGrid.Views.Grid.ViewInfo;

  using Ixrerio.Busi.PL;
  using Ixrerio.Busi.PLData;
  using Ixrerio.Busi.Transfer;
  using Ixrerio.Data;
  using Ixrerio.Data.PLDoc;
  using Ixrerio.Data.ProjPLShared;
  using Ixrerio.Data.Res;
  using Ixrerio.Interface.ITables;

  /// <summary>
  /// The rows in _itemList become the grid's data source, and they hold display-form category and
  /// selector codes.
  /// </summary>
  public class AllItems : PLScreen
  {
    private Button _deleteItem;
    private Button _editItem;
    private DevExpress.XtraGrid.GridControl _itemTable;
    private DevExpress.XtraGrid.Views.Grid.GridView _itemView;
    private DevExpress.XtraGrid.Columns.GridColumn _itemSel;
    private DevExpress.XtraGrid.Columns.GridColumn _itemDesc;
    private DevExpress.XtraGrid.Columns.GridColumn _itemUnit;
    private DevExpress.XtraGrid.Columns.GridColumn _itemAct;
    private DevExpress.XtraGrid.Columns.GridColumn _itemPrice;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private GridSearchField _itemGSearch;
    /// <summary>
    /// Codes stored here are in display form, so they pass through Xm8State.Translator back to data
    /// codes before any data-module call.
    /// </summary>
    private List<CatItem> _itemList = new List<CatItem>();
    /// <summary>
    /// DoCmds runs only the oldest queued command and discards the rest, so several quick
    /// double-clicks produce a single edit.
    /// </summary>
    private Queue _cmdQueue = new Queue();
    /// <summary>
    /// Set by Initialize so that only the first completed refresh moves focus to the search box;
    /// GetFreshData clears it afterwards.
    /// </summary>
    private bool _focusSearch = false;

    public AllItems()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// The view's KeyDown and the control's ProcessGridKey both go to Grid_ProcessGridKey, so a
    /// Return press is handled whichever of them raises it.
    /// </summary>
    protected override void SetInheritedEvents()
    {
      // Workaround for grid not processing Return key
      _itemView.KeyDown += Grid_ProcessGridKey;
      _itemView.EndSorting += GridView_EndSorting;
      _itemView.BeforeSort += GridView_BeforeSort;
      _itemTable.ProcessGridKey += Grid_ProcessGridKey;
      _itemTable.MouseDown += Grid_MouseDown;
      _itemTable.MouseMove += Grid_MouseMove;
      _itemTable.MouseUp += Grid_MouseUp;
    }

    /// <summary>
    /// No data is loaded here; the queued RefreshAll makes the first fill happen on a later idle
    /// pass.
    /// </summary>
    public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
    {
      base.Initialize(plDataMod, plPath, plDelegates, xm8State);
      SetColumnHeadings();
      SetReadOnly();
      _focusSearch = true;
      _cmdQueue.Enqueue(QCmds.RefreshAll);
    }

    private void SetColumnHeadings()
    {
      _itemSel.Caption = RS.PLC_CH_ITEM;
      _itemDesc.Caption = RS.PLC_CH_DESC;
      _itemUnit.Caption = RS.PLC_CH_UNIT;
      _itemAct.Caption = RS.PLC_CH_ACT;
      _itemPrice.Caption = RS.PLC_CH_UNIT_PRICE;
    }

    /// <summary>
    /// When no fill is running (_allStop true), the list is rebuilt. During a fill, setting
    /// _allStop makes the fill loop break at its next message pump, and the re-queued RefreshAll
    /// then rebuilds the list on a later idle pass.
    /// </summary>
    public override void GetFreshData()
    {
      if (_allStop)
      {
        _ctxt.ClosePrimary();
        BuildItemList();
        if (_focusSearch)
        {
          _itemGSearch.Focus();
          _itemGSearch.SelectAll();
          _focusSearch = false;
        }
        CheckRestoreScreenState();
      }
      else
      {
        _allStop = true;
        _cmdQueue.Enqueue(QCmds.RefreshAll);
      }
    }

    /// <summary>
    /// In read-only mode only Delete is disabled; Edit stays available for viewing.
    /// </summary>
    public override void SetReadOnly()
    {
      base.SetReadOnly();
      _deleteItem.Enabled = !_readOnly;
    }

    protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
    {
      if (view == _itemView)
        // No paste to items
        return false;
      else
        return base.GridCanPaste(view, pasteDoc);
    }

    protected override bool GridCanDelete(GridView view)
    {
      if (view == _itemView)
        return true;
      else
        return base.GridCanDelete(view);
    }

    /// <summary>
    /// Duplicating is offered only when the grid has at least one row.
    /// </summary>
    protected override bool GridCanDuplicate(GridView view)
    {
      if (view == _itemView && _itemView.RowCount > 0)
        return true;
      else
        return base.GridCanDuplicate(view);
    }

    /// <summary>
    /// Copying needs at least one selected row; otherwise the base class decides.
    /// </summary>
    protected override TransferContainerDoc GridCopy(GridView view)
    {
      if (view == _itemView && view.SelectedRowsCount > 0)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_ITEMS);
        return CopyItems(false);
      }
      else
        return base.GridCopy(view);
    }

    protected override TransferContainerDoc GridCut(GridView view)
    {
      if (view == _itemView && view.SelectedRowsCount > 0)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_ITEMS);
        return CopyItems(true);
      }
      else
        return base.GridCut(view);
    }

    /// <summary>
    /// For the item grid this reports the delete as handled even when DelItem returns early because
    /// nothing is selected.
    /// </summary>
    protected override bool GridDelete(GridView view)
    {
      if (view == _itemView)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_ITEMS);
        DelItem();
        return true; // handled
      }
      else
        return base.GridDelete(view);
    }

    protected override bool GridDuplicate(GridView view)
    {
      if (view == _itemView && _itemView.RowCount > 0)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_ITEMS);
        return DuplicateItems();
      }
      else
        return base.GridDuplicate(view);
    }

    /// <summary>
    /// Rebuilds the whole list so that pasted items appear in the grid.
    /// </summary>
    protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
    {
      BuildItemList();
    }

    /// <summary>
    /// Idle is unhooked before anything else, and even when disposing is false, so AllItems_Idle
    /// cannot run DoCmds on a torn-down screen. DoCmds also returns at once once the queue is null.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      Idle -= new EventHandler(AllItems_Idle);
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        if (_itemList != null)
        {
          _itemList.Clear();
          _itemList = null;
        }
        // Delegates can get left behind
        if (_cmdQueue != null)
        {
          _cmdQueue.Clear();
          _cmdQueue = null;
        }
        if (!_itemGSearch.IsDisposed)
          _itemGSearch.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AllItems));
      this._deleteItem = new System.Windows.Forms.Button();
      this._editItem = new System.Windows.Forms.Button();
      this._itemTable = new DevExpress.XtraGrid.GridControl();
      this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._itemSel = new DevExpress.XtraGrid.Columns.GridColumn();
      this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
      this._itemUnit = new DevExpress.XtraGrid.Columns.GridColumn();
      this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
      this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
      this._itemGSearch = new Ixrerio.UI.PLControls.GridSearchField();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
      this.SuspendLayout();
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
      this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
      this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
      this._checkEdit.Properties.ContextMenu = this._emptyMenu;
      // 
      // _timer
      // 
      this._timer.Enabled = false;
      // 
      // _placeHolder
      // 
      this._placeHolder.Location = new System.Drawing.Point(512, 232);
      this._placeHolder.Name = "_placeHolder";
      // 
      // _deleteItem
      // 
      this._deleteItem.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this._deleteItem.ContextMenu = this._emptyMenu;
      this._deleteItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._deleteItem.Location = new System.Drawing.Point(440, 78);
      this._deleteItem.Name = "_deleteItem";
      this._deleteItem.TabIndex = 4;
      this._deleteItem.Text = "Delete";
      this._deleteItem.Click += new System.EventHandler(this._deleteItem_Click);
      // 
      // _editItem
      // 
      this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this._editItem.ContextMenu = this._emptyMenu;
      this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._editItem.Location = new System.Drawing.Point(440, 49);
      this._editItem.Name = "_editItem";
      this._editItem.TabIndex = 3;
      this._editItem.Text = "Edit...";
      this._editItem.Click += new System.EventHandler(this._editItem_Click);
      // 
      // _itemTable
      // 
      this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._itemTable.ContextMenuStrip = this._gridMenu;
      this._itemTable.EditorsRepository = this._plRepository;
      this._itemTable.Location = new System.Drawing.Point(6, 29);
      this._itemTable.MainView = this._itemView;
      this._itemTable.Name = "_itemTable";
      this._itemTable.Size = new System.Drawing.Size(424, 207);
      this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
      this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
      this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseImage, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
      this._itemTable.TabIndex = 2;
      this._itemTable.Text = "All Items List";
      // 
      // _itemView
      // 
      this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.AllowKeepFocusWhenFiltered | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.Process_TAB)
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.CanUseKeyDown)
            | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.Enter_MovePrevMoveNextColumn));
      this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemSel,
            this._itemDesc,
            this._itemUnit,
            this._itemAct,
            this._itemPrice});
      this._itemView.DefaultEdit = this._textEdit;
      this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
      this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
      this._itemView.GroupPanelText = "";
      this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
      this._itemView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
      this._itemView.Name = "_itemView";
      this._itemView.SelectionAnchorRowHandle = -999999;
      this._itemView.UseDisabledBackColor = true;
      this._itemView.VertScrollTipFieldName = null;
      this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowFilterPanel)
            | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.RowAutoHeight)));
      this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
      this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
      // 
      // _itemSel
      // 
      this._itemSel.BorderStyle = new DevExpress.Utils.ViewStyle("Style497", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect
            | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor
            | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage
            | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseWordWrap, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._itemSel.Caption = "Item";
      this._itemSel.FieldName = "Code";
      this._itemSel.Name = "_itemSel";
      this._itemSel.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
      this._itemSel.SortIndex = 0;
      this._itemSel.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
      this._itemSel.VisibleIndex = 0;
      this._itemSel.Width = 120;
      // 
      // _itemDesc
      // 
      this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style498", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect
            | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor
            | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage
            | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseWordWrap, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._itemDesc.Caption = "Description";
      this._itemDesc.FieldName = "Description";
      this._itemDesc.Name = "_itemDesc";
      this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
      this._itemDesc.VisibleIndex = 1;
      this._itemDesc.Width = 331;
      // 
      // _itemUnit
      // 
      this._itemUnit.BorderStyle = new DevExpress.Utils.ViewStyle("Style499", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect
            | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor
            | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage
            | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseWordWrap, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._itemUnit.Caption = "Unit";
      this._itemUnit.FieldName = "Unit";
      this._itemUnit.Name = "_itemUnit";
      this._itemUnit.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
      this._itemUnit.StyleName = "JustCenter";
      this._itemUnit.VisibleIndex = 2;
      this._itemUnit.Width = 50;
      // 
      // _itemAct
      // 
      this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style501", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect
            | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor
            | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage
            | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseWordWrap, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._itemAct.Caption = "Act";
      this._itemAct.FieldName = "DefAct";
      this._itemAct.Name = "_itemAct";
      this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
      this._itemAct.StyleName = "JustCenter";
      this._itemAct.VisibleIndex = 3;
      this._itemAct.Width = 40;
      // 
      // _itemPrice
      // 
      this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style500", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect
            | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor
            | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage
            | DevExpress.Utils.StyleOptions.UseVertAlignment | DevExpress.Utils.StyleOptions.UseWordWrap, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._itemPrice.Caption = "Unit Price";
      this._itemPrice.FieldName = "Price";
      this._itemPrice.FormatString = "c";
      this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
      this._itemPrice.Name = "_itemPrice";
      this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFocused | DevExpress.XtraGrid.Columns.ColumnOptions.ShowInCustomizationForm | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
      this._itemPrice.StyleName = "JustRight";
      this._itemPrice.VisibleIndex = 4;
      this._itemPrice.Width = 100;
      // 
      // _itemGSearch
      // 
      this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this._itemGSearch.GridView = this._itemView;
      this._itemGSearch.Location = new System.Drawing.Point(6, 3);
      this._itemGSearch.Name = "_itemGSearch";
      this._itemGSearch.Size = new System.Drawing.Size(424, 23);
      this._itemGSearch.TabIndex = 1;
      // 
      // AllItems
      // 
      this.AutoScroll = true;
      this.AutoScrollMargin = new System.Drawing.Size(3, 3);
      this.Controls.Add(this._itemGSearch);
      this.Controls.Add(this._deleteItem);
      this.Controls.Add(this._editItem);
      this.Controls.Add(this._itemTable);
      this.DockPadding.All = 5;
      this.Name = "AllItems";
      this.Size = new System.Drawing.Size(521, 241);
      this.Idle += new System.EventHandler(this.AllItems_Idle);
      this.Controls.SetChildIndex(this._itemTable, 0);
      this.Controls.SetChildIndex(this._editItem, 0);
      this.Controls.SetChildIndex(this._deleteItem, 0);
      this.Controls.SetChildIndex(this._itemGSearch, 0);
      this.Controls.SetChildIndex(this._placeHolder, 0);
      ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Selected row handles are sorted and then reversed, so items enter the container from the
    /// bottom row up; a selection {2,5,3} becomes {5,3,2}.
    /// </summary>
    private TransferContainerDoc CopyItems(bool cut)
    {
      int[] sel = _itemView.GetSelectedRows();
      Array.Sort(sel);
      Array.Reverse(sel);
      int itmCnt = sel.Length;
      TransferContainerDoc xContainer = new TransferContainerDoc();
      var plMod = _plDataMod.PL;
      xContainer.Currency = plMod.PLDoc.PLInfo.Currency;
      for (int i = 0; i < itmCnt; i++)
      {
        var row = (CatItem)_itemView.GetRow(sel[i]);
        ItemDoc itemDoc;
        // Row values are display forms; the category is converted first because converting the
        // selector needs the category code.
        string catDisplay = Xm8State.Translator.CatCodeFromDisplay(row.Category);
        plMod.GetItem(catDisplay, Xm8State.Translator.SelCodeFromDisplay(catDisplay, row.Selector), out itemDoc);
        TransferItemDoc itemX = TransferItemDoc.Create();
        // Each item is copied with its default activity, using this screen's LaborEfficiency.
        itemX.GetFromPriceList(plMod, itemDoc, itemDoc.DefaultActivity, ItemFlags.Item | ItemFlags.CatData |
          ItemFlags.LaborBurden | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Components | ItemFlags.Attributes | ItemFlags.MatchOK |
          ItemFlags.UnitPrice | ItemFlags.Activities, LaborEfficiency);
        xContainer.AddItem(itemX);
      }
      // The originals are deleted only after all of them have been copied, and never in read-only
      // mode, where a cut acts as a plain copy.
      if (cut && !_readOnly)
        DelItem(); // must delete original
      return xContainer;
    }

    /// <summary>
    /// Each selected row is duplicated through the data module inside one undo group. A copy that
    /// succeeds is appended to _itemList in display form; one that fails shows a warning for that
    /// item. The result is true if at least one duplicate succeeded.
    /// </summary>
    private bool DuplicateItems()
    {
      bool success = false;
      // Work through selected items
      int[] sel = _itemView.GetSelectedRows();
      int itmCnt = sel.Length;
      List<string> dupedItems = new List<string>();
      string dupItmCode = "";
      PrepareUndo();
      _plDataMod.UndoGroupBegin(itmCnt >= 20);
      // Row handles were already captured in sel, so clearing the selection here does not change
      // which rows get duplicated.
      _itemView.ClearSelection();
      _ctxt.ClosePrimary();
      string newSelCode = null;
      for (int i = 0; i < itmCnt; i++)
      {
        var row = (CatItem)_itemView.GetRow(sel[i]); // cat, sel, desc, unit, priceDecimal, priceDisplay
        var cluge = Xm8State.Translator.CatCodeFromDisplay(row.Category);
        _lastRes = _plDataMod.DuplicateItm(cluge, Xm8State.Translator.SelCodeFromDisplay(cluge, row.Selector), out newSelCode);
        // A null result from DuplicateItm means success; the new selector code it returns is in
        // data form, so it is converted for display.
        if (_lastRes == null) // success
        {
          // new item code
          newSelCode = Xm8State.Translator.SelCodeToDisplay(Xm8State.Translator.CatCodeFromDisplay(row.Category), newSelCode);
          dupItmCode = Core.Data.Item.BuildCode(row.Category, newSelCode);
          dupedItems.Add(dupItmCode);
          _itemList.Add(new CatItem(row.Category, newSelCode, row.Description, row.Unit, row.DefAct, row.Price));
          success = true;
        }
        else
          MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_ITEM(row.Code));
      }
      _plDataMod.UndoGroupEnd();
      if (success)
      {
        _itemTable.RefreshDataSource();
        _itemView.LayoutChanged();
        _plDelegates.RefreshNodes(RefNodes.AllItems);
        // Selects all the new copies and focuses the last one that was created.
        PLCommon.SetSelNFocus(_itemView, _itemSel.FieldName, dupedItems.ToArray(), dupItmCode);
      }
      return success;
    }

    /// <summary>
    /// _allStop is false for the duration of the fill so that requests arriving meanwhile can
    /// interrupt it. The current sort, or an ascending sort by the Item column if none is set, is
    /// captured and applied again afterwards. For example, a Unit-descending sort survives the
    /// refill.
    /// </summary>
    private void BuildItemList()
    {
      using (WaitIndicator waitScr = new WaitIndicator())
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_ITEM_LIST);
        _ctxt.ClosePrimary();
        _allStop = false;
        // Get sort info to reapply
        GridColumn sortCol = _itemView.SortedColumnCount == 0 ? _itemSel : _itemView.GetSortColumn(0);
        ColumnSortOrder sortOrder = sortCol.SortOrder;
        FillItemTableDoc();
        sortCol.SortIndex = 0;
        sortCol.SortOrder = sortOrder;
        _allStop = true;
        _plDelegates.StatusMsg("");
      }
    }

    /// <summary>
    /// Each item code is split into category and selector and looked up; items whose lookup fails
    /// are skipped. About every 500 ms the grid is attached (once rows exist), refreshed, and
    /// Application.DoEvents runs, keeping the UI live and interruptible. If the load takes 1.2 s,
    /// the grid is repainted roughly twice before the end.
    /// </summary>
    private void FillItemTableDoc()
    {
      PLCommon.ClearGridNData(_itemView, true);
      var lastUpdate = DateTime.Now;
      var priceTimer = new TimeSpan(0, 0, 0, 0, 500);
      var plMod = _plDataMod.PL;
      var itemList = _plDataMod.PL.GetCompleteItemList();
      {
        int listCnt = itemList.Count;
        for (int i = 0; i < listCnt; i++)
        {
          // Should return a row
          string cat, sel;
          Core.Data.Item.ExtractCodePieces(itemList[i], out cat, out sel);
          ItemDoc itemDoc;
          if (_plDataMod.PL.GetItem(cat, sel, out itemDoc))
          {
            var unit = itemDoc.Unit;
            _itemList.Add(new CatItem(Xm8State.Translator.CatCodeToDisplay(itemDoc.Category), Xm8State.Translator.SelCodeToDisplay(itemDoc.Category, itemDoc.Selector),
              Xm8State.Translator.ItemDescToDisplay(itemDoc.Category, itemDoc.Selector, itemDoc.Description), Xm8State.Translator.UnitCodeToDisplay(unit),
              Xm8State.Translator.ActCodeToDisplay(itemDoc.DefaultActivity), plMod.GetDefaultActivityPrice(itemDoc)));
          }

          var curTime = DateTime.Now;
          TimeSpan elapsed = curTime - lastUpdate;
          if (elapsed > priceTimer)
          {
            if (_itemTable.DataSource == null && _itemList.Count > 0)
              _itemTable.DataSource = _itemList;
            _itemTable.RefreshDataSource();
            Application.DoEvents();
            // Because BuildItemList set _allStop to false, it becomes true here only if
            // GetFreshData, a double-click, Return or the Edit button ran during DoEvents.
            if (_allStop || _die)
              break; // bail out!
            lastUpdate = curTime;
          }
        }
      }
      // This final setup runs only for a fill that was not interrupted; an interrupted fill leaves
      // the button states unchanged.
      if (!_allStop && !_die)
      {
        if (_itemList.Count > 0)
        {
          _itemTable.DataSource = _itemList;
          _deleteItem.Enabled = !_readOnly;
          _editItem.Enabled = true;
        }
        else
        {
          _deleteItem.Enabled = false;
          _editItem.Enabled = false;
        }

        _itemTable.RefreshDataSource();
        if (_itemList.Count > 0)
        {
          // Called directly so that _ctxt._primary refers to row 0 as soon as the list is shown,
          // without waiting for a focus change.
          _itemView_FocusedRowChanged(this, new FocusedRowChangedEventArgs(0, 0));
          _itemView.SelectRow(0);
        }
      }
    }

    /// <summary>
    /// The previous item context is closed first. When the row or its codes are null, no context is
    /// left open, and EditItem then does nothing.
    /// </summary>
    private void _itemView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      _ctxt.ClosePrimary();
      try
      {
        var row = (CatItem)_itemView.GetRow(e.FocusedRowHandle);
        if (row == null || row.Category == null || row.Selector == null)
          return;
        string cat = Xm8State.Translator.CatCodeFromDisplay(row.Category);
        _lastRes = _plDataMod.OpenItm(out _ctxt._primary, cat, Xm8State.Translator.SelCodeFromDisplay(cat, row.Selector));
      }
      catch (NullReferenceException)
      {
        // Cant help this if this draw message happens early on while grid
        // is still resizing and scrollbars are bad.
      }
    }

    /// <summary>
    /// After Die, pending commands are discarded instead of run. Otherwise only the head command
    /// runs; a queue of [CmdIEdit, RefreshAll] runs only the edit.
    /// </summary>
    protected override void DoCmds()
    {
      if (_cmdQueue == null)
        return; // bail out
      // This is here to prevent event handlers from firing causing errors
      // because this still points to something
      if (_die)
      {
        _cmdQueue.Clear();
        return;
      }
      if (_cmdQueue.Count > 0)
      {
        var cmd = (QCmds)_cmdQueue.Dequeue();
        _cmdQueue.Clear();
        switch (cmd)
        {
          case QCmds.CmdIEdit:
            EditItem();
            break;
          case QCmds.RefreshAll:
            GetFreshData();
            break;
        }
      }
    }

    /// <summary>
    /// Needs an open primary context. Die is called before Navigate so this screen stops processing
    /// commands, and the data path is disposed once navigation returns.
    /// </summary>
    private void EditItem()
    {
      if (!PrimCtxt())
        return;
      PL_DataPath path;
      using (path = _plDataMod.GetItm(_ctxt._primary).GetDataPath())
      {
        Die();
        _plDelegates.Navigate(new PLPath(_plDataMod, path, ScreenType.Item));
      }
    }

    /// <summary>
    /// Each selected item is opened into _ctxt._temp and deleted, all inside one undo group. With
    /// 20 or fewer items, each tree node is removed with its own status message. With 21 or more, a
    /// single RefreshNodes call updates the tree at the end. The deleted handles go to PostDelSel,
    /// which updates the grid and its selection near firstSel.
    /// </summary>
    private void DelItem()
    {
      _ctxt.ClosePrimary();
      int[] sel;
      int itmCnt, firstSel;
      if (!PLCommon.GetGridSel(_itemView, out sel, out itmCnt, out firstSel))
        return;
      List<int> deletedRows = new List<int>();
      bool fewDel = itmCnt <= 20;

      using (WaitIndicator waitScr = new WaitIndicator())
      {
        PrepareUndo();
        _itemView.ClearSelection();
        _itemView.FocusedRowHandle = 0;
        _plDataMod.UndoGroupBegin(!fewDel);
        if (!fewDel)
          _plDelegates.StatusMsg(RS.PL_CONTROLS_DEL_ITEMS);
        for (int i = 0; i < itmCnt; i++)
        {
          var row = (CatItem)_itemView.GetRow(sel[i]);
          var cluge = Xm8State.Translator.CatCodeFromDisplay(row.Category);
          _lastRes = _plDataMod.OpenItm(out _ctxt._temp, cluge, Xm8State.Translator.SelCodeFromDisplay(cluge, row.Selector));
          Itm_Context itmCtxt = _plDataMod.GetItm(_ctxt._temp);
          if (fewDel)
          {
            var itmCode = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(itmCtxt.Cat, itmCtxt.Sel));
            _plDelegates.StatusMsg(RS.PL_CONTROLS_DEL_ITEM(itmCode));
            _plDelegates.DelItmNode(PLCommon.TranslateHdrChainToDisplay(itmCtxt.GetHdrChain(), Xm8State), itmCode);
          }
          // DeleteCurrent takes the temp context by ref, so the same field can be reused on the
          // next pass of the loop.
          _plDataMod.DeleteCurrent(ref _ctxt._temp);
          deletedRows.Add(sel[i]);
        }
        _plDataMod.UndoGroupEnd();
        if (!fewDel)
        {
          _plDelegates.StatusMsg(RS.PL_CONTROLS_REFRESH_ITEMS);
          _plDelegates.RefreshNodes(RefNodes.AllItems);
        }
        PLCommon.PostDelSel(_itemView, firstSel, deletedRows);
        // With no rows left, Edit and Delete have nothing to act on, so both are disabled.
        if (_itemView.RowCount == 0) // deleted all the items
        {
          _deleteItem.Enabled = false;
          _editItem.Enabled = false;
        }
        _plDelegates.StatusMsg("");
      }
    }

    /// <summary>
    /// Nothing runs while disposing or while _timer is running. If _doneWaiting is set, one command
    /// pass runs and the flag is reset; otherwise the timer is started and commands wait for a
    /// later idle pass.
    /// </summary>
    private void AllItems_Idle(object sender, EventArgs e)
    {
      if (_disposing)
        return; // bail out

      if (_timer.Enabled)
        return;

      if (_doneWaiting)
      {
        DoCmds();
        _doneWaiting = false;
      }
      else
        _timer.Start();
    }

    /// <summary>
    /// Only a multi-click inside a row queues an edit; setting _allStop also stops a fill that is
    /// in progress.
    /// </summary>
    private void _itemView_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Clicks > 1)
      {
        GridHitInfo ghit = _itemView.CalcHitInfo(new Point(e.X, e.Y));
        if (ghit.InRow)
        {
          _allStop = true;
          _cmdQueue.Enqueue(QCmds.CmdIEdit);
        }
      }
    }

    /// <summary>
    /// Return on the grid queues an edit and is marked handled so the grid does not act on it as
    /// well; every other key goes to the base handler.
    /// </summary>
    protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
      {
        if (sender == _itemTable || sender == _itemView)
        {
          _allStop = true;
          _cmdQueue.Enqueue(QCmds.CmdIEdit);
          e.Handled = true;
          return;
        }
      }
      base.Grid_ProcessGridKey(sender, e);
    }

    private void _editItem_Click(object sender, EventArgs e)
    {
      _allStop = true;
      _cmdQueue.Enqueue(QCmds.CmdIEdit);
    }

    /// <summary>
    /// Unlike Edit, Delete runs immediately instead of going through the command queue.
    /// </summary>
    private void _deleteItem_Click(object sender, EventArgs e)
    {
      DelItem();
    }

    /// <summary>
    /// Fill _plPath.ScreenState
    /// </summary>
    public override void GetScreenState()
    {
      // Records the active control's name, the Code values of the selected rows and the focused
      // row's Code, so the screen can be restored by code rather than by row position.
      AllItemsScrState state = new AllItemsScrState();
      state.FocusCtl = PLCommon.GetActiveControl(this).Name;
      PLCommon.GetSelNFocus(_itemView, "Code", out state.SelItms, out state.FocusItm);
      _plPath.ScreenState = state;
    }

    /// <summary>
    /// Restore screen state from _plPath.ScreenState
    /// </summary>
    public override void SetScreenState()
    {
      // State of any other type is passed to the base class to restore.
      if (_plPath.ScreenState == null) // nothing to do
        return;
      if (!(_plPath.ScreenState is AllItemsScrState))
      {
        base.SetScreenState();
        return;
      }
      var state = (AllItemsScrState)_plPath.ScreenState;
      PLCommon.SetSelNFocus(_itemView, "Code", state.SelItms, state.FocusItm);
      SetFocusControl(state.FocusCtl);
    }
  }
}
