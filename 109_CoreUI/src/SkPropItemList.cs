/*
 * Shows sketch items in a two-column grid and reports the user's pick through the SkItemSelected
 * event. Every added item goes into _items, and only those that pass the current key/value filter
 * go into _filteredItems, which is the list the grid is bound to. AssignFilter rebuilds the shown
 * list from _items. Click, Enter and a timer started by double-click all end in SelectItem, which
 * raises the event for the focused row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data.Estimation;

using DevExpress.XtraGrid.Views.Grid;

namespace Core.UI
{
  public class SkPropItemList : UserControl
  {
    private DevExpress.XtraGrid.GridControl _grid;
    private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
    private DevExpress.XtraGrid.Columns.GridColumn _colItemCode;
    private DevExpress.XtraGrid.Columns.GridColumn _colDesc;
    private DevExpress.XtraEditors.Repository.PersistentRepository _repository;
    private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _textEdit;
    private System.Windows.Forms.Timer _dbl;
    private System.Windows.Forms.ToolTip _toolTip;
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Holds every item ever added; _filteredItems is rebuilt from it each time the filter changes.
    /// </summary>
    List<SkPropItem> _items = new List<SkPropItem>();
    List<SkPropItem> _filteredItems = new List<SkPropItem>();
    Dictionary<string, string> _filter = new Dictionary<string, string>();

    public SkPropItemList()
    {
      InitializeComponent();

      _colItemCode.Caption = Core.Data.Res.RS.SK_PROP_ITEM_LIST_ITEM_CODE;
      _colDesc.Caption = Core.Data.Res.RS.SK_PROP_ITEM_LIST_DESC;
      // The grid shows the _filteredItems list itself, but List gives no change notice, so each
      // change to it is followed by RefreshDataSource.
      _grid.DataSource = _filteredItems;
      _grid.RefreshDataSource();
    }

    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this._grid = new DevExpress.XtraGrid.GridControl();
      this._repository = new DevExpress.XtraEditors.Repository.PersistentRepository();
      this._textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
      this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
      this._colItemCode = new DevExpress.XtraGrid.Columns.GridColumn();
      this._colDesc = new DevExpress.XtraGrid.Columns.GridColumn();
      this._dbl = new System.Windows.Forms.Timer(this.components);
      this._toolTip = new System.Windows.Forms.ToolTip(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
      this.SuspendLayout();
      // 
      // _grid
      // 
      this._grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this._grid.EditorsRepository = this._repository;
      this._grid.Location = new System.Drawing.Point(0, 0);
      this._grid.MainView = this._gridView;
      this._grid.Name = "_grid";
      this._grid.Size = new System.Drawing.Size(416, 272);
      this._grid.Styles.AddReplace("HeaderPanel", new DevExpress.Utils.ViewStyle("HeaderPanel", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.ControlText));
      this._grid.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(187)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
      this._grid.TabIndex = 1;
      this._grid.Text = "Sketch Items List";
      this._grid.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this._grid_ProcessGridKey);
      // 
      // _repository
      // 
      this._repository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._textEdit});
      // 
      // _textEdit
      // 
      this._textEdit.Name = "_textEdit";
      this._textEdit.Properties.AllowFocused = false;
      this._textEdit.Properties.AutoHeight = false;
      this._textEdit.Properties.BorderStyle = 0;
      // 
      // _gridView
      // 
      this._gridView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(1048900));
      this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._colItemCode,
            this._colDesc});
      this._gridView.DefaultEdit = this._textEdit;
      this._gridView.DisabledBackColor = System.Drawing.SystemColors.Control;
      this._gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
      this._gridView.GroupPanelText = "";
      this._gridView.HorzScrollVisibility = 0;
      this._gridView.MenuOptions = 0;
      this._gridView.Name = "_gridView";
      this._gridView.SelectionAnchorRowHandle = -999999;
      this._gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
      this._gridView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
      this._gridView.DoubleClick += new System.EventHandler(this._gridView_DoubleClick);
      this._gridView.Click += new System.EventHandler(this._gridView_Click);
      this._gridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this._gridView_MouseMove);
      // 
      // _colItemCode
      // 
      this._colItemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style1", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._colItemCode.Caption = "Item Code";
      this._colItemCode.FieldName = "DispItemCode";
      this._colItemCode.MinWidth = 100;
      this._colItemCode.Name = "_colItemCode";
      this._colItemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(479));
      this._colItemCode.VisibleIndex = 0;
      this._colItemCode.Width = 100;
      // 
      // _colDesc
      // 
      this._colDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style2", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)(1023)), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
      this._colDesc.Caption = "Description";
      this._colDesc.FieldName = "DispDesc";
      this._colDesc.MinWidth = 100;
      this._colDesc.Name = "_colDesc";
      this._colDesc.VisibleIndex = 1;
      this._colDesc.Width = 314;
      // 
      // _dbl
      // 
      this._dbl.Tick += new System.EventHandler(this._dbl_Tick);
      // 
      // SkPropItemList
      // 
      this.Controls.Add(this._grid);
      this.Name = "SkPropItemList";
      this.Size = new System.Drawing.Size(416, 272);
      ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
      this.ResumeLayout(false);
    }

    public event SkItemSelectedEventHandler SkItemSelected;

    void OnSkItemSelected(SkItemSelectedEventArgs e)
    {
      SkItemSelectedEventHandler eh = SkItemSelected;

      if(eh != null)
        eh(this, e);
    }

    public SkPropItem SelectedItem
    {
      get
      {
        // Returns null when no row is shown, rather than asking the view for a focused row.
        if(_gridView.TotalRowCount == 0)
          return null;
        return _gridView.GetRow(_gridView.FocusedRowHandle) as SkPropItem;
      }
    }

    public int SelectedIndex
    {
      set
      {
        _gridView.FocusedRowHandle = value;
      }
    }

    public void AddItem(SkPropItem item)
    {
      _items.Add(item);
      // A new item is checked against the current filter, so it may be stored but not shown.
      AddFilterItem(item);
      _grid.RefreshDataSource();
    }

    public void AddItems(SkPropItem[] items)
    {
      _items.AddRange(items);
      foreach(SkPropItem item in items)
      {
        AddFilterItem(item);
      }
      _grid.RefreshDataSource();
    }

    public void ClearItems()
    {
      _items.Clear();
      _filteredItems.Clear();
      _filter.Clear();
      _grid.RefreshDataSource();
    }

    public bool AssignFilter(Dictionary<string, string> props)
    {
      // Keeps the caller's dictionary by reference, so ClearItems later empties that same object.
      // Null is replaced by an empty filter, which shows every item.
      _filter = props;
      if(_filter == null)
        _filter = new Dictionary<string, string>();
      ResetItems();
      return true;
    }

    void ResetItems()
    {
      _filteredItems.Clear();
      int count = _items.Count;
      for(int idx = 0; idx < count; idx++)
      {
        SkPropItem item = _items[idx];
        AddFilterItem(item);
      }
      _grid.RefreshDataSource();
    }

    void AddFilterItem(SkPropItem item)
    {
      bool flag = true;
      string val;
      foreach(var kvp in _filter)
      {
        // An item passes only if it has every filter key with an equal value. For example, filter
        // {Type=Door} keeps Props {Type=Door, Size=L} but drops an item with no Type key.
        if(!item.Props.TryGetValue(kvp.Key, out val) ||
            val != kvp.Value)
        {
          flag = false;
          break;
        }
      }
      if(flag)
      {
        _filteredItems.Add(item);
      }
    }


    private void _gridView_Click(object sender, EventArgs e)
    {
      SelectItem(false);
    }

    private void _gridView_DoubleClick(object sender, EventArgs e)
    {
      // Defers the double-click selection to the timer's first tick; a second double-click while
      // it runs starts nothing new.
      if(!_dbl.Enabled)
        _dbl.Start();
    }

    private void _grid_ProcessGridKey(object sender, KeyEventArgs e)
    {
      if(e.KeyCode == Keys.Return)
        SelectItem(true);
    }

    void SelectItem(bool dblClick)
    {
      // The row is cast directly, and a missing focused row yields null, which sends no event.
      SkPropItem item = (SkPropItem)_gridView.GetRow(_gridView.FocusedRowHandle);

      if(item == null)
        return;

      SkItemSelectedEventArgs args = new SkItemSelectedEventArgs(item, dblClick);
      OnSkItemSelected(args);
    }

    private void _dbl_Tick(object sender, EventArgs e)
    {
      _dbl.Stop();
      SelectItem(true);
    }

    private void _gridView_MouseMove(object sender, MouseEventArgs e)
    {
      string textDesc = "";
      DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = _gridView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
      if(hitInfo.InRowCell)
      {
        textDesc = _gridView.GetRowCellDisplayText(hitInfo.RowHandle, _colDesc);
      }
      // An empty string clears the tooltip when the pointer is not over a cell.
      _toolTip.SetToolTip(_grid, textDesc);
    }
  }
}
