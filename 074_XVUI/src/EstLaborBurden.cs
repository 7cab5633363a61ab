// GALSAFEN.UI was the older name of XV.UI (see BaseGridControl.DesignerHandlers.cs); XVParamInfo opens this dialog.
namespace XV.UI
{
    using Core.Data;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Core.UI.WinForms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Persistent;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Data.Res;
    using Ixrerio.UI.Low;
    using Ixrerio.UI.ProjPLShared;

    public class EstLaborBurden : Xm8Form
    {
        private EstData _estData;
        private GridView _lastView;
        private GroupBox _lbTaxes;
        private GroupBox _otherLB;
        private GridControl _lbTaxTable;
        private GridColumn _lbType;
        private GridColumn _lbRate;
        private GridView _lbTaxView;
        private GridColumn _laborType;
        private GridColumn _fringeRate;
        private GridColumn _fringeAmt;
        private GridColumn _workerRate;
        private GridColumn _workerAmt;
        private GridView _otherLBView;
        private IContainer components;
        private List<LBTax> _lbTaxList;
        private GridControl _otherLBTable;
        private GridColumn _totalBurden;
        private List<Burden> _otherLBList;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private PersistentRepository _repository;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private Button _close;
        protected ContextMenuStrip _gridMenu;
        private ToolStripMenuItem _miCopy;
        private ToolStripMenuItem _miCount;
        private ToolStripSeparator _miPrintBreak;
        private ToolStripMenuItem _miPrint;
        private ToolStripMenuItem _miPrintPreview;
        private ToolStripSeparator _miSendBreak;
        private ToolStripMenuItem _miExcel;
        private MenuItem _miPDF;
        private Core.UI.Reporting.GridPrinting _gridPrinting;
        private GridColumn _genLiab;

        public EstLaborBurden()
        {
            this.InitializeComponent();
            this.ReplaceLanguage();
            // The Excel item and its separator are hidden when no Excel is found, so the menu does
            // not end on a dangling separator.
            bool excelExists = SLGridUtils.ExcelExists;
            this._miExcel.Visible = excelExists;
            this._miSendBreak.Visible = excelExists;
        }

        public void Initialize(EstData estData)
        {
            base.Initialize(estData.Xm8State);
            this.SetColumnHeadings();
            // Both grids are read-only, so rows, empty space and the focused cell take the dialog
            // background rather than edit colors.
            this._lbTaxTable.Styles["Preview"].BackColor = SystemColors.Control;
            this._lbTaxTable.Styles["Empty"].BackColor = SystemColors.Control;
            this._lbTaxTable.Styles["FocusedCell"].BackColor = SystemColors.Control;
            this._lbTaxTable.Styles["FocusedCell"].ForeColor = SystemColors.WindowText;
            this._lbTaxTable.Styles["Row"].BackColor = SystemColors.Control;
            this._otherLBTable.Styles["Preview"].BackColor = SystemColors.Control;
            this._otherLBTable.Styles["Empty"].BackColor = SystemColors.Control;
            this._otherLBTable.Styles["FocusedCell"].BackColor = SystemColors.Control;
            this._otherLBTable.Styles["FocusedCell"].ForeColor = SystemColors.WindowText;
            this._otherLBTable.Styles["Row"].BackColor = SystemColors.Control;
            this._estData = estData;
            this._lbTaxList = new List<LBTax>();
            this._otherLBList = new List<Burden>();
            // The trade table has to be filled before the tax table, because FillLBTaxTable reads
            // the selected row of the trade view.
            this.FillOtherLBTable();
            this.FillLBTaxTable();
        }

        private void SetColumnHeadings()
        {
            this._lbType.Caption = RS.PLC_CH_TYPE;
            this._lbRate.Caption = RS.PLC_CH_P_RATE;
            this._laborType.Caption = RS.PLC_CH_TYPE_LABOR;
            this._genLiab.Caption = RS.PLC_CH_LIAB_P_RATE;
            this._fringeRate.Caption = RS.PLC_CH_FB_P_RATE;
            this._fringeAmt.Caption = RS.PLC_CH_FB_D_AMT;
            this._workerRate.Caption = RS.PLC_CH_WC_P_RATE;
            this._workerAmt.Caption = RS.PLC_CH_WC_D_AMT;
            this._totalBurden.Caption = RS.PLC_CH_LB_TOTAL;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ColumnFilterInfo filterInfo = new ColumnFilterInfo();
            ColumnFilterInfo info2 = new ColumnFilterInfo();
            ColumnFilterInfo info3 = new ColumnFilterInfo();
            ColumnFilterInfo info4 = new ColumnFilterInfo();
            ColumnFilterInfo info5 = new ColumnFilterInfo();
            ColumnFilterInfo info6 = new ColumnFilterInfo();
            ColumnFilterInfo info7 = new ColumnFilterInfo();
            ColumnFilterInfo info8 = new ColumnFilterInfo();
            ColumnFilterInfo info9 = new ColumnFilterInfo();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EstLaborBurden));
            this._lbTaxes = new GroupBox();
            this._lbTaxTable = new GridControl();
            this._gridMenu = new ContextMenuStrip(this.components);
            this._miCopy = new ToolStripMenuItem();
            this._miCount = new ToolStripMenuItem();
            this._miPrintBreak = new ToolStripSeparator();
            this._miPrint = new ToolStripMenuItem();
            this._miPrintPreview = new ToolStripMenuItem();
            this._miSendBreak = new ToolStripSeparator();
            this._miExcel = new ToolStripMenuItem();
            this._repository = new PersistentRepository();
            this.repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            this.repositoryItemTextEdit2 = new RepositoryItemTextEdit();
            this._lbTaxView = new GridView();
            this._lbType = new GridColumn();
            this._lbRate = new GridColumn();
            this._miPDF = new MenuItem();
            this._otherLB = new GroupBox();
            this._otherLBTable = new GridControl();
            this._otherLBView = new GridView();
            this._laborType = new GridColumn();
            this._genLiab = new GridColumn();
            this._fringeRate = new GridColumn();
            this._fringeAmt = new GridColumn();
            this._workerRate = new GridColumn();
            this._workerAmt = new GridColumn();
            this._totalBurden = new GridColumn();
            this._close = new Button();
            this._gridPrinting = new Core.UI.Reporting.GridPrinting();
            this._lbTaxes.SuspendLayout();
            ((ISupportInitialize) this._lbTaxTable).BeginInit();
            this._gridMenu.SuspendLayout();
            ((ISupportInitialize) this.repositoryItemTextEdit1).BeginInit();
            ((ISupportInitialize) this.repositoryItemTextEdit2).BeginInit();
            ((ISupportInitialize) this._lbTaxView).BeginInit();
            this._otherLB.SuspendLayout();
            ((ISupportInitialize) this._otherLBTable).BeginInit();
            ((ISupportInitialize) this._otherLBView).BeginInit();
            base.SuspendLayout();
            this._lbTaxes.Controls.Add(this._lbTaxTable);
            this._lbTaxes.FlatStyle = FlatStyle.System;
            this._lbTaxes.Location = new Point(6, 5);
            this._lbTaxes.Name = "_lbTaxes";
            this._lbTaxes.Size = new Size(0x1b2, 0x9b);
            this._lbTaxes.TabIndex = 0;
            this._lbTaxes.TabStop = false;
            this._lbTaxes.Text = "Labor burden";
            this._lbTaxTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._lbTaxTable.ContextMenuStrip = this._gridMenu;
            this._lbTaxTable.EditorsRepository = this._repository;
            this._lbTaxTable.Location = new Point(5, 0x12);
            this._lbTaxTable.MainView = this._lbTaxView;
            this._lbTaxTable.Name = "_lbTaxTable";
            this._lbTaxTable.Size = new Size(0x1a8, 130);
            this._lbTaxTable.TabIndex = 3;
            this._lbTaxTable.Text = "Global labor burden";
            this._gridMenu.Items.AddRange(new ToolStripItem[] { this._miCopy, this._miCount, this._miPrintBreak, this._miPrint, this._miPrintPreview, this._miSendBreak, this._miExcel });
            this._gridMenu.Name = "_gridMenu";
            this._gridMenu.Size = new Size(0x99, 0x7e);
            this._gridMenu.Opened += new EventHandler(this._gridMenu_Opened);
            this._miCopy.Name = "_miCopy";
            this._miCopy.ShortcutKeys = ((Keys) (Keys.Control | Keys.C));
            this._miCopy.Size = new Size(0x98, 0x16);
            this._miCopy.Text = "Copy";
            this._miCopy.Visible = false;
            this._miCopy.Click += new EventHandler(this._miCopy_Click);
            this._miCount.Name = "_miCount";
            this._miCount.Size = new Size(0x98, 0x16);
            this._miCount.Text = "Ite&m Count...";
            this._miCount.Click += new EventHandler(this._miCount_Click);
            this._miPrintBreak.Name = "_miPrintBreak";
            this._miPrintBreak.Size = new Size(0x95, 6);
            this._miPrint.Name = "_miPrint";
            this._miPrint.Size = new Size(0x98, 0x16);
            this._miPrint.Text = "Print List...";
            this._miPrint.Click += new EventHandler(this._miPrint_Click);
            this._miPrintPreview.Name = "_miPrintPreview";
            this._miPrintPreview.Size = new Size(0x98, 0x16);
            this._miPrintPreview.Text = "Print Preview...";
            this._miPrintPreview.Click += new EventHandler(this._miPrintPreview_Click);
            this._miSendBreak.Name = "_miSendBreak";
            this._miSendBreak.Size = new Size(0x95, 6);
            this._miExcel.Name = "_miExcel";
            this._miExcel.Size = new Size(0x98, 0x16);
            this._miExcel.Text = "Send T&o Excel";
            this._miExcel.Click += new EventHandler(this._miExcel_Click);
            this._repository.Items.AddRange(new RepositoryItem[] { this.repositoryItemTextEdit1, this.repositoryItemTextEdit2 });
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.Properties.AllowFocused = false;
            this.repositoryItemTextEdit1.Properties.AutoHeight = false;
            this.repositoryItemTextEdit1.Properties.BorderStyle = BorderStyles.NoBorder;
            this.repositoryItemTextEdit1.Properties.ContextMenuStrip = null;
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            this.repositoryItemTextEdit2.Properties.AllowFocused = false;
            this.repositoryItemTextEdit2.Properties.AutoHeight = false;
            this.repositoryItemTextEdit2.Properties.BorderStyle = BorderStyles.NoBorder;
            this.repositoryItemTextEdit2.Properties.ContextMenuStrip = null;
            this._lbTaxView.BehaviorOptions = BehaviorOptionsFlags.CopyToClipboardEnabled | BehaviorOptionsFlags.SortByColumnHeaderControlDisabled | BehaviorOptionsFlags.ColumnCantRemoveOnColumnChooser | BehaviorOptionsFlags.NavigationPrevHotTrackedColumn;
            this._lbTaxView.Columns.AddRange(new GridColumn[] { this._lbType, this._lbRate });
            this._lbTaxView.DefaultEdit = this.repositoryItemTextEdit1;
            this._lbTaxView.DisabledBackColor = SystemColors.Control;
            this._lbTaxView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this._lbTaxView.GroupPanelText = "";
            this._lbTaxView.HorzScrollVisibility = ScrollVisibility.Never;
            this._lbTaxView.MenuOptions = MenuOptionsFlags.None;
            this._lbTaxView.Name = "_lbTaxView";
            this._lbTaxView.SelectionAnchorRowHandle = -999999;
            this._lbTaxView.VertScrollTipFieldName = null;
            this._lbTaxView.ViewOptions = ViewOptionsFlags.ShowColumns | ViewOptionsFlags.ShowHorzLines | ViewOptionsFlags.ShowVertLines;
            this._lbTaxView.RowCellStyle += new RowCellStyleEventHandler(this._lbTaxView_RowCellStyle);
            this._lbType.BorderStyle = new ViewStyle("Style1", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._lbType.Caption = "Type";
            this._lbType.FieldName = "LBType";
            this._lbType.FilterInfo = filterInfo;
            this._lbType.Name = "_lbType";
            this._lbType.Options = ColumnOptions.CanFocused | ColumnOptions.ShowInCustomizationForm;
            this._lbType.VisibleIndex = 0;
            this._lbType.Width = 360;
            this._lbRate.BorderStyle = new ViewStyle("Style2", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._lbRate.Caption = "% Rate";
            this._lbRate.FieldName = "LBRate";
            this._lbRate.FilterInfo = info2;
            this._lbRate.FormatString = "0.000";
            this._lbRate.FormatType = FormatTypeEnum.Numeric;
            this._lbRate.Name = "_lbRate";
            this._lbRate.Options = ColumnOptions.CanFocused | ColumnOptions.ShowInCustomizationForm;
            this._lbRate.StyleName = "JustRight";
            this._lbRate.VisibleIndex = 1;
            this._lbRate.Width = 0x7b;
            this._miPDF.Index = -1;
            this._miPDF.Text = "";
            this._otherLB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._otherLB.Controls.Add(this._otherLBTable);
            this._otherLB.FlatStyle = FlatStyle.System;
            this._otherLB.Location = new Point(4, 0xa9);
            this._otherLB.Name = "_otherLB";
            this._otherLB.Size = new Size(0x2de, 0x138);
            this._otherLB.TabIndex = 1;
            this._otherLB.TabStop = false;
            this._otherLB.Text = "Trade specific burden";
            this._otherLBTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._otherLBTable.ContextMenuStrip = this._gridMenu;
            this._otherLBTable.EditorsRepository = this._repository;
            this._otherLBTable.Location = new Point(5, 0x12);
            this._otherLBTable.MainView = this._otherLBView;
            this._otherLBTable.Name = "_otherLBTable";
            this._otherLBTable.Size = new Size(0x2d3, 0x120);
            this._otherLBTable.TabIndex = 3;
            this._otherLBTable.Text = "Trade specific burden";
            this._otherLBView.BehaviorOptions = BehaviorOptionsFlags.CopyToClipboardEnabled | BehaviorOptionsFlags.ColumnCantRemoveOnColumnChooser | BehaviorOptionsFlags.NavigationPrevHotTrackedColumn;
            this._otherLBView.ColumnPanelRowHeight = 40;
            this._otherLBView.Columns.AddRange(new GridColumn[] { this._laborType, this._genLiab, this._fringeRate, this._fringeAmt, this._workerRate, this._workerAmt, this._totalBurden });
            this._otherLBView.CustomizationRowCount = 3;
            this._otherLBView.DefaultEdit = this.repositoryItemTextEdit2;
            this._otherLBView.DisabledBackColor = SystemColors.Control;
            this._otherLBView.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            this._otherLBView.GroupFormat = "{1}";
            this._otherLBView.GroupPanelText = "";
            this._otherLBView.MenuOptions = MenuOptionsFlags.None;
            this._otherLBView.Name = "_otherLBView";
            this._otherLBView.SelectionAnchorRowHandle = -999999;
            this._otherLBView.VertScrollTipFieldName = null;
            this._otherLBView.ViewOptions = ViewOptionsFlags.ShowColumns | ViewOptionsFlags.ShowHorzLines | ViewOptionsFlags.ShowVertLines;
            this._otherLBView.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this._otherLBView_CustomDrawColumnHeader);
            this._otherLBView.RowCellStyle += new RowCellStyleEventHandler(this._otherLBView_RowCellStyle);
            this._otherLBView.FocusedRowChanged += new FocusedRowChangedEventHandler(this._otherLBView_FocusedRowChanged);
            this._laborType.BorderStyle = new ViewStyle("Style3", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._laborType.Caption = "Type of Labor";
            this._laborType.FieldName = "LaborType";
            this._laborType.FilterInfo = info3;
            this._laborType.Name = "_laborType";
            this._laborType.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._laborType.VisibleIndex = 0;
            this._laborType.Width = 0xa5;
            this._genLiab.BorderStyle = new ViewStyle("Style67", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._genLiab.Caption = "% Rate";
            this._genLiab.FieldName = "GLRate";
            this._genLiab.FilterInfo = info4;
            this._genLiab.FormatString = "0.000";
            this._genLiab.FormatType = FormatTypeEnum.Numeric;
            this._genLiab.Name = "_genLiab";
            this._genLiab.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._genLiab.StyleName = "JustRight";
            this._genLiab.VisibleIndex = 1;
            this._genLiab.Width = 0x69;
            this._fringeRate.BorderStyle = new ViewStyle("Style4", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._fringeRate.Caption = "Rate";
            this._fringeRate.FieldName = "FBRate";
            this._fringeRate.FilterInfo = info5;
            this._fringeRate.FormatString = "0.000";
            this._fringeRate.FormatType = FormatTypeEnum.Numeric;
            this._fringeRate.Name = "_fringeRate";
            this._fringeRate.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._fringeRate.StyleName = "JustRight";
            this._fringeRate.VisibleIndex = 2;
            this._fringeRate.Width = 78;
            this._fringeAmt.BorderStyle = new ViewStyle("Style5", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._fringeAmt.Caption = "Amount";
            this._fringeAmt.FieldName = "FBAmt";
            this._fringeAmt.FilterInfo = info6;
            this._fringeAmt.FormatString = "c";
            this._fringeAmt.FormatType = FormatTypeEnum.Numeric;
            this._fringeAmt.Name = "_fringeAmt";
            this._fringeAmt.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._fringeAmt.StyleName = "JustRight";
            this._fringeAmt.VisibleIndex = 3;
            this._fringeAmt.Width = 0x53;
            this._workerRate.BorderStyle = new ViewStyle("Style6", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._workerRate.Caption = "Rate";
            this._workerRate.FieldName = "WCRate";
            this._workerRate.FilterInfo = info7;
            this._workerRate.FormatString = "0.000";
            this._workerRate.FormatType = FormatTypeEnum.Numeric;
            this._workerRate.Name = "_workerRate";
            this._workerRate.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._workerRate.StyleName = "JustRight";
            this._workerRate.VisibleIndex = 4;
            this._workerRate.Width = 78;
            this._workerAmt.BorderStyle = new ViewStyle("Style7", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._workerAmt.Caption = "Amount";
            this._workerAmt.FieldName = "WCAmt";
            this._workerAmt.FilterInfo = info8;
            this._workerAmt.FormatString = "c";
            this._workerAmt.FormatType = FormatTypeEnum.Numeric;
            this._workerAmt.Name = "_workerAmt";
            this._workerAmt.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._workerAmt.StyleName = "JustRight";
            this._workerAmt.VisibleIndex = 5;
            this._workerAmt.Width = 0x53;
            this._totalBurden.BorderStyle = new ViewStyle("Style8", null, new Font("Microsoft Sans Serif", 8f), "", StyleOptions.UseAll, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
            this._totalBurden.Caption = "Total (global & trade)";
            this._totalBurden.FieldName = "TotalBurden";
            this._totalBurden.FilterInfo = info9;
            this._totalBurden.Name = "_totalBurden";
            this._totalBurden.Options = ColumnOptions.CanFocused | ColumnOptions.CanSorted;
            this._totalBurden.StyleName = "JustRight";
            this._totalBurden.VisibleIndex = 6;
            this._totalBurden.Width = 0x81;
            this._close.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._close.DialogResult = DialogResult.OK;
            this._close.FlatStyle = FlatStyle.System;
            this._close.Location = new Point(0x28e, 0x1ee);
            this._close.Name = "_close";
            this._close.Size = new Size(0x4b, 0x17);
            this._close.TabIndex = 2;
            this._close.Text = "Close";
            this._gridPrinting.GridView = null;
            this._gridPrinting.SecondaryView = null;
            base.AcceptButton = this._close;
            this.AutoScaleBaseSize = new Size(5, 13);
            base.CancelButton = this._close;
            base.ClientSize = new Size(0x2ea, 0x20c);
            base.Controls.Add(this._close);
            base.Controls.Add(this._otherLB);
            base.Controls.Add(this._lbTaxes);
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MinimizeBox = false;
            this.MinimumSize = new Size(750, 550);
            base.Name = "EstLaborBurden";
            base.Padding = new Padding(5);
            this.Text = "Labor Burdens";
            this._lbTaxes.ResumeLayout(false);
            ((ISupportInitialize) this._lbTaxTable).EndInit();
            this._gridMenu.ResumeLayout(false);
            ((ISupportInitialize) this.repositoryItemTextEdit1).EndInit();
            ((ISupportInitialize) this.repositoryItemTextEdit2).EndInit();
            ((ISupportInitialize) this._lbTaxView).EndInit();
            this._otherLB.ResumeLayout(false);
            ((ISupportInitialize) this._otherLBTable).EndInit();
            ((ISupportInitialize) this._otherLBView).EndInit();
            base.ResumeLayout(false);
        }

        private void FillLBTaxTable()
        {
            this._lbTaxList.Clear();
            // Refresh straight after Clear so the grid does not draw rows from a list that is now
            // empty while it is being refilled.
            this._lbTaxView.LayoutChanged();
            int[] selectedRows = this._otherLBView.GetSelectedRows();
            // Only the first selected row decides which trade's taxes are listed; with no
            // selection the tax list stays empty.
            Burden burden = (selectedRows.Length > 0) ? (Burden) this._otherLBView.GetRow(selectedRows[0]) : null;
            ComponentDoc doc = new ComponentDoc();
            // The row keeps only the bare component ID, so ComponentDoc.IDPrefix is put back in
            // front before the lookup. If the lookup fails, the tax grid is left with no rows.
            if ((burden != null) && this._estData.Components.ContractorLabComponents.GetDocFromID(ComponentDoc.IDPrefix + burden.ComponentID, doc))
            {
                BurdenTaxDoc xaDoc;
                if (doc.BurdenTaxes.GetFirst(out xaDoc))
                {
                    do
                    {
                        string type = xaDoc.Type;
                        string name = base.Xm8State.Translator.BurdenTaxDescToDisplay(type);
                        this._lbTaxList.Add(new LBTax(name, xaDoc.Percent));
                    }
                    while (doc.BurdenTaxes.GetNext(ref xaDoc));
                }
            }
            // The data source is only bound when rows exist. Because the same list instance is
            // cleared and refilled, a grid bound earlier still shows the emptied list after
            // LayoutChanged.
            if (this._lbTaxList.Count > 0)
            {
                this._lbTaxTable.DataSource = this._lbTaxList;
            }
            this._lbTaxView.LayoutChanged();
        }

        private void FillOtherLBTable()
        {
            this._otherLBList.Clear();
            this._otherLBView.LayoutChanged();
            ComponentDoc doc;
            ContractorLabComponentsDoc contractorLabComponents = this._estData.Components.ContractorLabComponents;
            if (contractorLabComponents.GetFirst(out doc))
            {
                do
                {
                    string code = doc.Code;
                    string displayName = base.Xm8State.Translator.CmpCodeToDisplay("L", code);
                    // Percent-type workers' comp is passed to Burden as its genLiab argument and
                    // dollar-type as its wCAmt argument; a row only ever carries one of the two,
                    // the other being 0.0.
                    double genLiab = (doc.WorkersCompType == WorkersCompType.Percent) ? doc.WorkersCompAmount : 0.0;
                    double wCAmt = (doc.WorkersCompType == WorkersCompType.Amount) ? doc.WorkersCompAmount : 0.0;
                    // AccumulatedRate is scaled by 100 so the total column shows a percentage like
                    // the other rate columns; an accumulated 0.125 shows as 12.5.
                    this._otherLBList.Add(new Burden(doc.ID, displayName, "", doc.FringeBenefitsPercent, doc.FringeBenefitsAmount, wCAmt, genLiab, doc.GeneralLiabilityPercent, doc.BurdenTaxes.AccumulatedRate * 100.0));
                }
                while (contractorLabComponents.GetNext(ref doc));
            }
            if (this._otherLBList.Count > 0)
            {
                this._otherLBTable.DataSource = this._otherLBList;
            }
            this._otherLBView.LayoutChanged();
        }

        private void _gridMenu_Opened(object sender, EventArgs e)
        {
            this._miCopy.Enabled = false;
            ContextMenuStrip strip = sender as ContextMenuStrip;
            if (strip != null)
            {
                // The menu is shared by both grids, so the active control picks the grid the
                // command will act on. _lastView keeps the last grid found, so if no grid is
                // active the previous one is still used.
                GridControl activeControl = base.ActiveControl as GridControl;
                if (activeControl != null)
                {
                    this._lastView = activeControl.MainView as GridView;
                    // Copy is only enabled for the tax grid.
                    if (this._lastView == this._lbTaxView)
                    {
                        this._miCopy.Enabled = true;
                    }
                }
            }
            // Print, preview and export stay disabled until a grid has been chosen and it has at
            // least one row.
            bool enabled = (this._lastView != null) && (this._lastView.RowCount > 0);
            this._miPrintPreview.Enabled = enabled;
            this._miPrint.Enabled = enabled;
            this._miExcel.Enabled = enabled;
        }

        private void _miCopy_Click(object sender, EventArgs e)
        {
        }

        private void _miCount_Click(object sender, EventArgs e)
        {
            if (this._lastView != null)
            {
                string message = RS.PROJ_UI_NUM_IT_NUM_SEL_IT(this._lastView.RowCount.ToString(), this._lastView.SelectedRowsCount.ToString());
                // A negative handle means no data row has focus, so the current-item text is left
                // out. The handle is zero-based, so 1 is added for display.
                if (this._lastView.FocusedRowHandle >= 0)
                {
                    message = message + RS.PROJ_UI_CUR_ITEM((this._lastView.FocusedRowHandle + 1).ToString());
                }
                MessageBoxOld.Info(this, message);
            }
        }

        private void _miExcel_Click(object sender, EventArgs e)
        {
            if (this._lastView != null)
            {
                // The wait indicator is disposed by the using block even if the export throws.
                using (new WaitIndicator())
                {
                    GridUtils.SendToExcel(this._lastView, true);
                    ApplicationData.Collect = true;
                }
            }
        }

        private void _miPrint_Click(object sender, EventArgs e)
        {
            this.PrintReport(true);
        }

        private void _miPrintPreview_Click(object sender, EventArgs e)
        {
            this.PrintReport(false);
        }

        private void _otherLBView_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
#if false // LaborBurdenSharedUI (the labor-burden grids' shared header drawing) is in no part; the headers draw as the grid's default.
            LaborBurdenSharedUI.OtherLaborBurdenViewCustomDrawColumnHeader(sender, e, this._otherLBView, this._otherLBTable, this._laborType, this._fringeAmt, this._workerAmt, this._genLiab);
#endif
        }

        /// <summary>
        /// Moving focus to another trade rebuilds the tax grid for that trade.
        /// </summary>
        private void _otherLBView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            this.FillLBTaxTable();
        }

        private void _otherLBView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // The labor type text is left-aligned and every numeric column right-aligned.
            e.CellStyle.HAlignment = (e.Column == this._laborType) ? HorzAlignment.Near : HorzAlignment.Far;
        }

        private void _lbTaxView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // The tax name is left-aligned and the rate right-aligned.
            e.CellStyle.HAlignment = (e.Column == this._lbType) ? HorzAlignment.Near : HorzAlignment.Far;
        }

        /// <summary>
        /// print is true to print right away and false to show a preview. The grid's Text becomes
        /// both the second title line and the document name.
        /// </summary>
        private void PrintReport(bool print)
        {
            if (this._lastView != null)
            {
                using (WaitIndicator indicator = new WaitIndicator())
                {
                    this._gridPrinting.GridView = this._lastView;
                    // SecondaryView is reset because the printing component is reused for
                    // whichever grid was picked last.
                    this._gridPrinting.SecondaryView = null;
                    string docName = this._lastView.GridControl.Text;
                    this._gridPrinting.SendToPDF(new string[] { this.GetPrintTitle(), docName }, docName, print);
                    ApplicationData.Collect = true;
                }
            }
        }

        /// <summary>
        /// The title carries the application name and the estimate's project code.
        /// </summary>
        private string GetPrintTitle()
        {
            return RS.PROJ_UI_IXRERIO_EST(ApplicationData.GetApplicationForDisplay(), this._estData.Info.ProjCode);
        }
    }
}
