/*
 * A screen that lists exception item records in a one-column grid and edits the focused record in
 * an embedded ExceptionItemsCntrl. BuildList walks the data module with the primary context and
 * fills _taxListsList, which is the grid's data source. Focusing a row saves the detail control,
 * reopens the primary context on that row's name and reinitializes the control with it. Add,
 * delete, duplicate, copy, cut and inline rename all go through _plDataMod, with undo prepared
 * first. When the data layer reports a duplicate name, the rename code takes the alternative name
 * it suggests. Initialize must run after construction, because it creates the backing list before
 * loading data.
 */
namespace Ixrerio.UI.PLControls
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using DevExpress.Utils;
  using DevExpress.XtraEditors;
  using DevExpress.XtraGrid.Columns;
  using DevExpress.XtraGrid.Views.Base;
  using DevExpress.XtraGrid.Views.Grid;

  using Core.Sys;
  using Core.Sys.Drawing;
  using Core.UI;
  using Core.UI.Extended;

  using Ixrerio.Busi.PLData;
  using Ixrerio.Busi.Transfer;

  using Ixrerio.Data.PLDoc;
  using Ixrerio.Data.ProjPLShared;
  using Ixrerio.Data.Res;

  using Ixrerio.Interface.ITables;

  public class ExceptionItemList : PLScreen
  {
    /// <summary>
    /// Read and cleared by Application_Idle: when true, the first idle after Initialize focuses the
    /// name cell and opens its editor with the text selected.
    /// </summary>
    internal static bool _focus;

    private GridColumn _taxName;
    private Button _delTaxList;
    private Button _addTaxList;
    private DevExpress.XtraGrid.GridControl _taxListTable;
    private GridView _taxListView;
    /// <summary>
    /// Backing list bound as the grid's DataSource; BuildList, AddTaxList and DuplicateTaxLists
    /// append to it.
    /// </summary>
    private List<ExceptionItemsDoc> _taxListsList;
    /// <summary>
    /// Name of the last focused or edited record, used to restore a blanked name and to tell when a
    /// duplicate clash is with the record's own previous name.
    /// </summary>
    private string _lastTax;
    /// <summary>
    /// Last key pressed in the name editor; Backspace makes the rename logic strip the suffix the
    /// data layer appended.
    /// </summary>
    private Keys _lastKey;
    /// <summary>
    /// Length of the tail selection left after the last rename, i.e. how many suffix characters a
    /// Backspace should remove.
    /// </summary>
    private int _lastSelLength;

    private ExceptionItemsCntrl _exceptionCntrl;
    /// <summary>
    /// Re-entry guard: true while _textEdit_ValueChanged writes a corrected name back into the row
    /// and editor.
    /// </summary>
    private bool _updateName;

    public ExceptionItemList()
    {
      this.InitializeComponent();
      LanguageReplacer.Replace(this);

      // Any change in the detail control marks the data module as changed.
      _exceptionCntrl.ExceptionItemsCntrlChanged += new System.EventHandler(this.ExceptionItemsCntrlChanged);
    }

    private void ExceptionItemsCntrlChanged(object sender, EventArgs e)
    {
      _plDataMod.Changed = true;
    }

    /// <summary>
    /// Connects the grid's sort, key and mouse events to the handlers named here.
    /// </summary>
    protected override void SetInheritedEvents()
    {
      _taxListView.EndSorting += new EventHandler(this.GridView_EndSorting);
      _taxListView.BeforeSort += new EventHandler(this.GridView_BeforeSort);
      _taxListView.KeyDown += new KeyEventHandler(Grid_ProcessGridKey);
      _taxListTable.ProcessGridKey += new KeyEventHandler(Grid_ProcessGridKey);
      _taxListTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
      _taxListTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
      _taxListTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
    }

    public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
    {
      base.Initialize(plDataMod, plPath, plDelegates, xm8State);
      this.SetColumnHeadings();
      // Application_Idle unsubscribes itself, so it runs once per Initialize.
      Application.Idle += new EventHandler(this.Application_Idle);

      _taxListsList = new List<ExceptionItemsDoc>();

      // Exception item names are limited to 40 characters in the grid editor.
      _textEdit.Properties.MaxLength = 40;
      _lastTax = "";

      // Runs before GetFreshData so BuildList enables Delete from the current _readOnly value.
      this.SetReadOnly();
      GetFreshData();
    }

    private void SetColumnHeadings()
    {
      _taxName.Caption = RS.PLC_CH_EXCEPTION_ITEM_NAME;
    }

    public override void SetReadOnly()
    {
      base.SetReadOnly();

      _addTaxList.Enabled = !_readOnly;
      _delTaxList.Enabled = !_readOnly;

      // Grid copy is turned off in read-only mode and turned on otherwise.
      if (_readOnly)
        _taxListView.BehaviorOptions &= (~BehaviorOptionsFlags.AllowGridCopy);
      else
        _taxListView.BehaviorOptions |= BehaviorOptionsFlags.AllowGridCopy;
    }

    /// <summary>
    /// The five GridCan overrides accept every action for this grid and defer any other view to the
    /// base screen.
    /// </summary>
    protected override bool GridCanCopy(GridView view)
    {
      if (view == _taxListView)
        return true;

      return base.GridCanCopy(view);
    }

    protected override bool GridCanCut(GridView view)
    {
      if (view == _taxListView)
        return true;

      return base.GridCanCut(view);
    }

    protected override bool GridCanDelete(GridView view)
    {
      if (view == _taxListView)
        return true;

      return base.GridCanDelete(view);
    }

    protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
    {
      if (view == _taxListView)
        return true;

      return base.GridCanPaste(view, pasteDoc);
    }

    protected override bool GridCanDuplicate(GridView view)
    {
      if (view == _taxListView)
        return true;

      return base.GridCanDuplicate(view);
    }

    protected override TransferContainerDoc GridCopy(GridView view)
    {
      if (view == _taxListView)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_TAX_LISTS);

        return this.CopyTaxLists(false);
      }

      return base.GridCopy(view);
    }

    protected override TransferContainerDoc GridCut(GridView view)
    {
      if (view == _taxListView)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_TAX_LISTS);

        return this.CopyTaxLists(true);
      }

      return base.GridCut(view);
    }

    protected override bool GridDelete(GridView view)
    {
      if (view == _taxListView)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_TAX_LISTS);
        this.DelTaxList();
        return true;
      }

      return base.GridDelete(view);
    }

    protected override bool GridDuplicate(GridView view)
    {
      if (view == _taxListView)
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_TAX_LISTS);

        return this.DuplicateTaxLists();
      }

      return base.GridDuplicate(view);
    }

    /// <summary>
    /// Pasted items go into the data module, so the whole grid list is rebuilt to show them.
    /// </summary>
    protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
    {
      this.BuildList();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Releases the backing list and unhooks the detail control's change event before base
        // disposal.
        if (_taxListsList != null)
          _taxListsList.Clear();
        _taxListsList = null;
        if (_exceptionCntrl != null)
          _exceptionCntrl.ExceptionItemsCntrlChanged -= 
            new System.EventHandler(ExceptionItemsCntrlChanged);
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: grid at the top, Add and Delete buttons at the right, disabled detail
    /// control below the grid.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionItemList));
      DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
      this._taxListTable = new DevExpress.XtraGrid.GridControl();
      this._taxListView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._taxName = new DevExpress.XtraGrid.Columns.GridColumn();
      this._delTaxList = new System.Windows.Forms.Button();
      this._addTaxList = new System.Windows.Forms.Button();
      this._exceptionCntrl = new ExceptionItemsCntrl();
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
      this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(15));
      this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this._textEdit.Properties.ContextMenu = null;
      this._textEdit.Properties.HideSelection = false;
      this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
      this._textEdit.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", "BaseEdit", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText);
      this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._textEdit.Properties.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(2));
      this._textEdit.ValueChanged += new System.EventHandler(this._textEdit_ValueChanged);
      this._textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textEdit_KeyDown);
      // 
      // _rateEdit
      // 
      this._rateEdit.Properties.AllowFocused = false;
      this._rateEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(15));
      this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this._rateEdit.Properties.ContextMenu = null;
      this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
      this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
      this._rateEdit.Properties.FormatString = "0.000";
      this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
      this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._rateEdit.Properties.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(2));
      // 
      // _dollarEdit
      // 
      this._dollarEdit.Properties.AllowFocused = false;
      this._dollarEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(15));
      this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this._dollarEdit.Properties.ContextMenu = null;
      this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
      this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
      this._dollarEdit.Properties.FormatString = "0.00";
      this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
      this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._dollarEdit.Properties.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(2));
      // 
      // _textROEdit
      // 
      this._textROEdit.Properties.AllowFocused = false;
      this._textROEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(15));
      this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
      this._textROEdit.Properties.ContextMenu = null;
      this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
      this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
      this._textROEdit.Properties.ReadOnly = true;
      this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
      this._textROEdit.Properties.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(2));
      // 
      // _checkEdit
      // 
      this._checkEdit.Properties.AllowFocused = false;
      this._checkEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)(15));
      this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this._checkEdit.Properties.CheckAlign = ((DevExpress.XtraEditors.Controls.CheckAlignStyles)(1));
      this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
      this._checkEdit.Properties.ContextMenu = this._emptyMenu;
      this._checkEdit.Properties.ContextMenuStrip = null;
      this._checkEdit.Properties.NullStyle = ((DevExpress.XtraEditors.Controls.StyleIndeterminate)(2));
      this._checkEdit.Properties.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(2));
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
      this._taxListTable.Size = new System.Drawing.Size(638, 150);
      this._taxListTable.TabIndex = 1;
      this._taxListTable.Text = "Exception List";
      this._taxListTable.XPThemeSupport = ((DevExpress.Utils.XPThemeSupport)(1));
      // 
      // _taxListView
      // 
      this._taxListView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(6434064));
      this._taxListView.BorderStyle = ((DevExpress.XtraGrid.Views.Grid.ViewBorderStyle)(4));
      this._taxListView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._taxName});
      this._taxListView.DefaultEdit = this._textEdit;
      this._taxListView.DisabledBackColor = System.Drawing.SystemColors.Control;
      this._taxListView.DoubleClickEdit = true;
      this._taxListView.FocusRectStyle = ((DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle)(1));
      this._taxListView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
      this._taxListView.GroupPanelText = "";
      this._taxListView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
      this._taxListView.MenuOptions = ((DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags)(0));
      this._taxListView.Name = "_taxListView";
      this._taxListView.SelectionAnchorRowHandle = -999999;
      this._taxListView.ShowButtonMode = ((DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum)(2));
      this._taxListView.UseDisabledBackColor = true;
      this._taxListView.VertScrollTipFieldName = null;
      this._taxListView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
      this._taxListView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(134));
      this._taxListView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._taxListView_FocusedRowChanged);
      this._taxListView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._taxListView_CellValueChanged);
      // 
      // _taxName
      // 
      this._taxName.BorderStyle = new DevExpress.Utils.ViewStyle("Style615", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._taxName.Caption = "Taxable Default Name";
      this._taxName.ColumnEdit = this._textEdit;
      this._taxName.FieldName = "Name";
      this._taxName.FilterInfo = columnFilterInfo1;
      this._taxName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
      this._taxName.Name = "_taxName";
      this._taxName.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(216));
      this._taxName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
      this._taxName.VisibleIndex = 0;
      this._taxName.Width = 700;
      // 
      // _delTaxList
      // 
      this._delTaxList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this._delTaxList.ContextMenu = this._emptyMenu;
      this._delTaxList.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._delTaxList.Location = new System.Drawing.Point(656, 38);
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
      this._addTaxList.Location = new System.Drawing.Point(656, 9);
      this._addTaxList.Name = "_addTaxList";
      this._addTaxList.Size = new System.Drawing.Size(75, 23);
      this._addTaxList.TabIndex = 2;
      this._addTaxList.Text = "Add...";
      this._addTaxList.Click += new System.EventHandler(this._addTaxList_Click);
      // 
      // _exceptionCntrl
      // 
      this._exceptionCntrl.AutoScroll = true;
      this._exceptionCntrl.Enabled = false;
      this._exceptionCntrl.Location = new System.Drawing.Point(5, 160);
      this._exceptionCntrl.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
      this._exceptionCntrl.MaximumSize = new System.Drawing.Size(740, 310);
      this._exceptionCntrl.Name = "_exceptionCntrl";
      this._exceptionCntrl.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
      this._exceptionCntrl.Size = new System.Drawing.Size(735, 308);
      this._exceptionCntrl.TabIndex = 50;
      this._exceptionCntrl.VerticalSpacing = 2;
      // 
      // ExceptionItemList
      // 
      this.AutoScroll = true;
      this.AutoScrollMargin = new System.Drawing.Size(3, 3);
      this.ContextMenu = this._emptyMenu;
      this.Controls.Add(this._taxListTable);
      this.Controls.Add(this._exceptionCntrl);
      this.Controls.Add(this._delTaxList);
      this.Controls.Add(this._addTaxList);
      this.Name = "ExceptionItemList";
      this.Size = new System.Drawing.Size(746, 412);
      this.Controls.SetChildIndex(this._addTaxList, 0);
      this.Controls.SetChildIndex(this._delTaxList, 0);
      this.Controls.SetChildIndex(this._exceptionCntrl, 0);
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

    private TransferContainerDoc CopyTaxLists(bool cut)
    {
      // Selected row handles are sorted into descending order, so names are gathered from the
      // highest row down.
      int[] rows = _taxListView.GetSelectedRows();
      Array.Sort(rows);
      Array.Reverse(rows);

      int selCnt = rows.Length;
      string[] taxListNameSel = new string[selCnt];

      ExceptionItemsDoc taxListDoc;
      for (int i = 0; i < selCnt; i++)
      {
        taxListDoc = (ExceptionItemsDoc)_taxListView.GetRow(rows[i]);
        taxListNameSel[i] = taxListDoc.Name;
      }

      TransferContainerDoc resultCont;
      // The data module builds the transfer container from the names; after a cut the grid is
      // rebuilt from the data module.
      _plDataMod.CopyExceptionItem(taxListNameSel, out resultCont, cut);
      if (cut)
        this.BuildList();
      
      return resultCont;
    }

    private bool DuplicateTaxLists()
    {
      bool ok = false;
      ExceptionItemsDoc taxListDoc = null;
      int[] rows = _taxListView.GetSelectedRows();
      int selCnt = rows.Length;
      List<string> idList = new List<string>();
      this.PrepareUndo();
      // One undo group covers all duplicates; the flag is true when 20 or more rows are selected.
      _plDataMod.UndoGroupBegin(selCnt >= 20);
      _taxListView.ClearSelection();
      _ctxt.ClosePrimary();
      for (int i = 0; i < selCnt; i++)
      {
        ExceptionItemsDoc r = _taxListView.GetRow(rows[i]) as ExceptionItemsDoc;
        // A null result means success: the copy is appended to the backing list and its name kept
        // for reselection. A failure only warns for that row, and the loop continues.
        _lastRes = _plDataMod.DuplicateExceptionItem(r.Name, out taxListDoc);
        if (_lastRes == null)
        {
          idList.Add(taxListDoc.Name);
          _taxListsList.Add(taxListDoc);
          ok = true;
        }
        else
        {
          MessageBoxOld.Warning(this.ParentForm,
            RS.PL_CONTROLS_CANT_DUP_TAX_LIST(r.Name));
        }
      }
      _plDataMod.UndoGroupEnd();
      // ok implies at least one copy, so idList is non-empty; all copies end up selected, with
      // focus on the last.
      if (ok)
      {
        _taxListTable.RefreshDataSource();
        _taxListView.LayoutChanged();
        PLCommon.SetSelNFocus(_taxListView,
          _taxName.FieldName, idList.ToArray(), idList[idList.Count - 1]);
      }

      return ok;
    }

    public override void SwitchScreen(PLPath plPath)
    {
      // Commits any pending grid edit before leaving the screen.
      _taxListView.CloseEditor();
      base.SwitchScreen(plPath);
    }

    public override void GetFreshData()
    {
      this.BuildList();
      CheckRestoreScreenState();
    }

    /// <summary>
    /// Rebuilds from the data module: opens the first record in the primary context, then appends
    /// one document per OpenNext while PrimCtxt holds. Three stored records give three appends.
    /// With none, the data source is not reassigned and Delete is disabled.
    /// </summary>
    private void BuildList()
    {
      using (new WaitIndicator())
      {
        _plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_TAX_LIST);
        PLCommon.ClearGridNData(_taxListView);
        _ctxt.ClosePrimary();
        _lastRes = _plDataMod.OpenExceptionItem(out _ctxt._primary, null, null);
        while (this.PrimCtxt())
        {
          _taxListsList.Add(_plDataMod.GetExceptionItem(_ctxt._primary).Contents);
          _lastRes = _plDataMod.OpenNext(ref _ctxt._primary, null);
        }
        if (_taxListsList.Count > 0)
        {
          _taxListTable.DataSource = _taxListsList;
          _taxListTable.RefreshDataSource();
          _taxListView.LayoutChanged();
          _delTaxList.Enabled = !_readOnly;
        }
        else _delTaxList.Enabled = false;

        // Clears the status message set at the start.
        _plDelegates.StatusMsg("");
      }
    }

    /// <summary>
    /// Adds a record under the default name. On a Duplicate result it retries with the data layer's
    /// AlternativeCode, for up to 10 retries. Any other error is not retried and ends in the
    /// warning.
    /// </summary>
    private void AddTaxList()
    {
      PrepareUndo();
      string newTaxList = PLCommon.NEW_EXCEPTION_ITEM_LIST_STR;
      _taxListView.ClearSelection();
      _ctxt.ClosePrimary();
      _lastRes = _plDataMod.AddExceptionItem(out _ctxt._primary, newTaxList);
      for (int i = 0; _lastRes != null && i < 10; i++)
      {
        ContextResult.ErrorNumber errorID = _lastRes._errorNumber;
        if (errorID == ContextResult.ErrorNumber.Duplicate)
        {
          newTaxList = ((DuplicateException)_lastRes._exception).AlternativeCode;
          _lastRes = _plDataMod.AddExceptionItem(out _ctxt._primary, newTaxList);
        }
      }
      if (_lastRes == null && this.PrimCtxt())
      {
        ExceptionItem_Context curCtxt = _plDataMod.GetExceptionItem(_ctxt._primary);
        _taxListsList.Add(curCtxt.Contents);
      }
      else
      {
        MessageBoxOld.Warning(this.ParentForm, RS.PL_CONTROLS_CANT_ADD_TAX_LIST);
      }

      if (_taxListsList.Count > 0)
      {
        _taxListTable.DataSource = _taxListsList;
        _taxListTable.RefreshDataSource();
        // Focuses the new row and opens its editor with the whole name selected, so typing
        // replaces it.
        PLCommon.SetSelNFocus(_taxListView, _taxName.FieldName, new string[] { newTaxList }, newTaxList);
        _taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(_taxName.Name);
        _taxListTable.Focus();
        _taxListView.ShowEditor();
        _taxListView.ActiveEditor.SelectAll();
        _lastTax = newTaxList;
        // Counts characters beyond NEW_TAX_LIST_STR; a name 2 characters longer gives 2.
        _lastSelLength = newTaxList.Length - PLCommon.NEW_TAX_LIST_STR.Length;
        _delTaxList.Enabled = !_readOnly;
      }
    }

    /// <summary>
    /// Deletes the selected records in one undo group. Records reporting IsInUse are kept and
    /// listed together in one warning; only handles actually deleted go to PostDelSel.
    /// </summary>
    private void DelTaxList()
    {
      _ctxt.ClosePrimary();
      _ctxt.CloseTemp();

      int[] rows;
      int cnt, gridCurRow;
      if (!PLCommon.GetGridSel(_taxListView, out rows, out cnt, out gridCurRow))
        return;

      List<int> deleteRows = new List<int>();
      this.PrepareUndo();
      _taxListView.ClearSelection();
      // Selection is cleared and focus moved to row 0 before any record is removed.
      _taxListView.FocusedRowHandle = 0;
      _plDataMod.UndoGroupBegin(false);
      List<string> strInUseList = new List<string>();
      for (int i = 0; i < cnt; i++)
      {
        ExceptionItemsDoc exceptItem = (ExceptionItemsDoc)_taxListView.GetRow(rows[i]);
        // Each row is opened in the temp context so the primary context is not disturbed.
        _lastRes = _plDataMod.OpenExceptionItem(out _ctxt._temp, null, exceptItem.Name);

        if (_plDataMod.GetExceptionItem(_ctxt._temp).IsInUse)
        {
          strInUseList.Add(exceptItem.Name);
        }
        else
        {
          _plDataMod.DeleteCurrent(ref _ctxt._temp);
          deleteRows.Add(rows[i]);
        }

        // The temp context is closed on every pass before the next record is opened into it.
        _ctxt.CloseTemp();

      }
      _plDataMod.UndoGroupEnd();
      PLCommon.PostDelSel(_taxListView, gridCurRow, deleteRows);

      if (_taxListView.RowCount == 0)
      {
        _delTaxList.Enabled = false;
      }
      if (strInUseList.Count > 0)
      {
        string strInUse = String.Join("\n", strInUseList.ToArray());
        MessageBoxOld.Warning(this.ParentForm, RS.PL_CONTROLS_CUR_IN_USE(strInUse));
      }
      // If the primary context is no longer open but rows remain, the grid's focused row is reset.
      if (!PrimCtxt() && _taxListView.RowCount > 0)
        _taxListView.ResetFocusedRow();
    }

    private void _addTaxList_Click(object sender, EventArgs e)
    {
      this.AddTaxList();
    }

    private void _delTaxList_Click(object sender, EventArgs e)
    {
      this.DelTaxList();
    }

    /// <summary>
    /// Saves the detail control's edits for the previous record before loading the newly focused
    /// one. With zero rows the control is emptied and disabled.
    /// </summary>
    private void _taxListView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      _ctxt.ClosePrimary();

      if (_taxListView.RowCount > 0)
      {
        ExceptionItemsDoc taxList = (ExceptionItemsDoc)_taxListView.GetRow(e.FocusedRowHandle);

        if (taxList != null)
        {
          _exceptionCntrl.Save();
          _lastTax = taxList.Name;
          _lastRes = _plDataMod.OpenExceptionItem(out _ctxt._primary, null, taxList.Name);
          // The detail control receives the state, the category cache, the row's document and the
          // read-only flag.
          _exceptionCntrl.Initialize(this.Xm8State, _plDataMod.PL.GetCategoriesCache(this.Xm8State), taxList, this._readOnly);
          _exceptionCntrl.Enabled = true;
        }
      }
      else
      {
        _exceptionCntrl.RemoveAllControls();
        _exceptionCntrl.Enabled = false;
      }
    }

    private void _textEdit_KeyDown(object sender, KeyEventArgs e)
    {
      _lastKey = e.KeyCode;
    }
    
    /// <summary>
    /// Renames the focused record as the user types. If SetName reports a duplicate, the
    /// alternative name is used instead and the differing tail is selected, so further typing
    /// overwrites it. Blank text is ignored here and handled by CellValueChanged.
    /// </summary>
    private void _textEdit_ValueChanged(object sender, EventArgs e)
    {
      if (_updateName || !this.PrimCtxt())
        return;

      ExceptionItemsDoc taxListDoc = 
        (ExceptionItemsDoc)_taxListView.GetRow(_taxListView.FocusedRowHandle);
      TextEdit te = (TextEdit)sender;

      // exit if no data
      if (taxListDoc == null || te == null || te.Text.Trim().Length == 0)
        return;
      
      string nameText = te.Text;

      this.PrepareUndo();

      _lastRes = _plDataMod.GetExceptionItem(_ctxt._primary).SetName(nameText);

      if (_lastRes != null)
      {
        // if errors due to Name - revert back to old
        ContextResult.ErrorNumber errorID = _lastRes._errorNumber;
        if (errorID == ContextResult.ErrorNumber.Duplicate)
        {
          string alternative = ((DuplicateException)_lastRes._exception).AlternativeCode;
          string oldCode = ((DuplicateException)_lastRes._exception).OldCode;
          nameText = alternative;

          // this is the old code that is in the database already, so no point
          // in complaining, like when doing a copy. it just needs to reassign
          // a new code to this one
          // NOTE! This can only happen when the alternative is the same as the 
          // edited item.
          if (alternative == _lastTax || oldCode == _lastTax)
          {
            if (_lastKey == Keys.Back)
            {
              // remove the last character(s) the syscode added.
              nameText = nameText.Remove(nameText.Length - (_lastSelLength + 1), _lastSelLength + 1);
            }
          }

          // After stripping, the shorter name is tried again, once more with a new alternative if
          // it still clashes. An empty result falls back to the first alternative.
          if (nameText.Length > 0)
          {
            _lastRes = _plDataMod.GetExceptionItem(_ctxt._primary).SetName(nameText);
            if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
            {
              nameText = ((DuplicateException)_lastRes._exception).AlternativeCode;
              _lastRes = _plDataMod.GetExceptionItem(_ctxt._primary).SetName(nameText);
            }
          }
          else
          {
            _lastRes = _plDataMod.GetExceptionItem(_ctxt._primary).SetName(alternative);
          }

          // find selStart, should be the character where the sys name diverges 
          int selStart = 0;
          // Finds the first index where the edited text and the final name differ; editor "Tax"
          // and name "Tax1" give selStart 3 and select "1".
          for (; selStart < nameText.Length; selStart++)
          {
            if (selStart >= te.Text.Length || te.Text[selStart] != nameText[selStart])
              break;
          }
          // diverging character found or done so set the row's name
          _updateName = true;
          taxListDoc.Name = nameText;
          _taxListView.LayoutChanged();
          _taxListView.ShowEditor();
          te.SelectionStart = selStart;
          te.SelectionLength = nameText.Length - selStart;
          _updateName = false;
        }
      }

      // Saved for the next keystroke's duplicate check and Backspace trimming.
      _lastTax = nameText;
      _lastSelLength = te.SelectionLength;
    }

    /// <summary>
    /// Records the active control, selected and focused names and the focused column in the path so
    /// SetScreenState can restore them.
    /// </summary>
    public override void GetScreenState()
    {
      ExceptionListScrState scrState = new ExceptionListScrState();

      scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
      PLCommon.GetSelNFocus(_taxListView, _taxName.FieldName,
        out scrState.SelLists, out scrState.FocusList);
      scrState.ListCol = _taxListView.FocusedColumn != null ? 
        _taxListView.FocusedColumn.Name : _taxName.Name;

      _plPath.ScreenState = scrState;
    }

    /// <summary>
    /// Any other state type is handled by the base screen.
    /// </summary>
    public override void SetScreenState()
    {
      if (!(_plPath.ScreenState is ExceptionListScrState))
      {
        base.SetScreenState();
        return;
      }

      ExceptionListScrState scrState = (ExceptionListScrState)_plPath.ScreenState;

      string focusKey = scrState.FocusList;
      string[] selKeys = scrState.SelLists;

      // RedoKey replaces the focused name wherever it appears in the selection and becomes the
      // focus, then is cleared so it applies once. Selection {A, B}, focus B, RedoKey C gives {A,
      // C} with focus C.
      if (scrState.RedoKey != null)
      {
        int scnt = selKeys.Length;
        for (int i = 0; i < scnt; i++)
        {
          if (selKeys[i] == focusKey)
            selKeys[i] = scrState.RedoKey;
        }
        focusKey = scrState.RedoKey;
        scrState.RedoKey = null;
      }

      PLCommon.SetSelNFocus(_taxListView, _taxName.FieldName, selKeys, focusKey);

      if (scrState.ListCol != null)
        _taxListView.FocusedColumn = _taxListView.Columns.ColumnByName(scrState.ListCol);

      this.SetFocusControl(scrState.FocusCtl);
    }

    /// <summary>
    /// A name trimmed to empty is put back to _lastTax.
    /// </summary>
    private void _taxListView_CellValueChanged(object sender, CellValueChangedEventArgs e)
    {
      if (e.Column == _taxName)
      {
        ExceptionItemsDoc taxList = 
          (ExceptionItemsDoc)_taxListView.GetRow(e.RowHandle);

        // if blanked out, restore using last value
        if (taxList.Name.Trim().Length == 0)
        {
          taxList.Name = _lastTax;
          _taxListView.LayoutChanged();
        }
      }
    }

    private void Application_Idle(object sender, EventArgs e)
    {
      // Unsubscribing first makes this run only once; nothing is done if the screen is being
      // disposed.
      Application.Idle -= new System.EventHandler(this.Application_Idle);
      if (_disposing)
        return;

      if (_focus)
      {
        this.ActiveControl = _taxListTable;
        _taxListView.FocusedColumn = _taxName;
        _taxListView.ShowEditor();
        TextEdit te = _taxListView.ActiveEditor as TextEdit;

        if (te != null)
        {
          te.Focus();
          te.SelectAll();
        }

        // Focus ends on the grid control, and _focus is reset so the editor is not opened again.
        _taxListTable.Focus();
        _focus = false;
      }
    }
  }
}
