namespace XV.UI
{
    using System;
    using DevExpress.XtraEditors;
    using System.Drawing;
    using DevExpress.Utils;
    using System.Windows.Forms;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Core.UI;
    using DevExpress.XtraEditors.Persistent;
    using DevExpress.XtraEditors.Controls;
    using System.ComponentModel;
    using Core.UI.WinForms;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraGrid.Views.Base;

    public partial class BaseGridControl : UserControl
    {
        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BaseGridControl));
            this._grid = new PowerGridInternal();
            this._persistentRepository = new DevExpress.XtraEditors.Repository.PersistentRepository();
            this._repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._repositoryItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this._repositoryItemSpinEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._itemIDCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemCategoryCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemSelectorCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemDescriptionCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemCatSelCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemActivityCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemTotalRowCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this._itemSort1Col = new DevExpress.XtraGrid.Columns.GridColumn();
            this._images = new System.Windows.Forms.ImageList(this.components);
            this._roomScrollerTimer = new System.Windows.Forms.Timer(this.components);
            this._horzScrollBar = new System.Windows.Forms.HScrollBar();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemSpinEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _grid
            // 
            this._grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._grid.EditorsRepository = this._persistentRepository;
            this._grid.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._grid.Location = new Point(0, 0);
            this._grid.MainView = this._gridView;
            this._grid.Name = "_grid";
            this._grid.Size = new Size(400, 460);
            this._grid.Styles.AddReplace("GroupFooterCellInvalid", new ViewStyle("GroupFooterCellInvalid", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "GroupFooterCell", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(255, 210, 120), SystemColors.WindowText));
            this._grid.Styles.AddReplace("Empty", new ViewStyle("Empty", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.WhiteSmoke, SystemColors.WindowText));
            this._grid.Styles.AddReplace("EvenRow", new ViewStyle("EvenRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.None, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("HideSelectionRow", new ViewStyle("HideSelectionRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.WhiteSmoke, SystemColors.WindowText));
            this._grid.Styles.AddReplace("GroupFooterCell", new ViewStyle("GroupFooterCell", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor) | StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, Color.WhiteSmoke, SystemColors.ControlText));
            this._grid.Styles.AddReplace("HeaderLvl", new ViewStyle("HeaderLvl", "", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseFont))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.WindowText));
            this._grid.Styles.AddReplace("Header", new ViewStyle("Header", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.WindowText));
            this._grid.Styles.AddReplace("HeaderVertLine", new ViewStyle("HeaderVertLine", "", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)((StyleOptions.UseBackColor | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, SystemColors.ControlDark, SystemColors.ControlDark));
            this._grid.Styles.AddReplace("TargetHeader", new ViewStyle("TargetHeader", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(173, 193, 231), SystemColors.WindowText));
            this._grid.Styles.AddReplace("Row", new ViewStyle("Row", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("FocusedHeader", new ViewStyle("FocusedHeader", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.WindowText));
            this._grid.Styles.AddReplace("RoomColumn", new ViewStyle("RoomColumn", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("ColumnFilterButtonPressed", new ViewStyle("ColumnFilterButtonPressed", "GridView", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, SystemColors.ControlText, Color.Blue));
            this._grid.Styles.AddReplace("VertLine", new ViewStyle("VertLine", "GridView", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)((StyleOptions.UseBackColor | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.Control, SystemColors.Control));
            this._grid.Styles.AddReplace("HeaderPanel", new ViewStyle("HeaderPanel", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.WindowText));
            this._grid.Styles.AddReplace("SelectedCell", new ViewStyle("SelectedCell", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(222, 230, 245), SystemColors.WindowText));
            this._grid.Styles.AddReplace("OddRow", new ViewStyle("OddRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.None, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("GroupRow", new ViewStyle("GroupRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseFont) 
                | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("Preview", new ViewStyle("Preview", "PowerGridViewInternal", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseDrawEndEllipsis | StyleOptions.UseDrawFocusRect | StyleOptions.UseFont | StyleOptions.UseForeColor | StyleOptions.UseHorzAlignment | StyleOptions.UseImage | StyleOptions.UseVertAlignment | StyleOptions.UseWordWrap))), true, true, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Top, null, SystemColors.Window, Color.Blue));
            this._grid.Styles.AddReplace("GroupPanel", new ViewStyle("GroupPanel", "PowerGridViewInternal", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseDrawEndEllipsis | StyleOptions.UseDrawFocusRect | StyleOptions.UseFont | StyleOptions.UseForeColor | StyleOptions.UseHorzAlignment | StyleOptions.UseImage | StyleOptions.UseVertAlignment | StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.ControlDark, SystemColors.ControlText));
            this._grid.Styles.AddReplace("HorzLine", new ViewStyle("HorzLine", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.Control));
            this._grid.Styles.AddReplace("FilterButtonPressed", new ViewStyle("FilterButtonPressed", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "FilterButton", ((StyleOptions)((StyleOptions.UseBackColor | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.ControlText, SystemColors.Window));
            this._grid.Styles.AddReplace("SelectedHeader", new ViewStyle("SelectedHeader", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(201, 210, 241), SystemColors.WindowText));
            this._grid.Styles.AddReplace("ReadOnlyCell", new ViewStyle("ReadOnlyCell", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.WhiteSmoke, SystemColors.WindowText));
            this._grid.Styles.AddReplace("Base", new ViewStyle("Base", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseDrawEndEllipsis | StyleOptions.UseDrawFocusRect | StyleOptions.UseFont | StyleOptions.UseForeColor | StyleOptions.UseHorzAlignment | StyleOptions.UseImage | StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("TargetOutlineLvl", new ViewStyle("TargetOutlineLvl", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "TargetHeader", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(173, 193, 231), SystemColors.InactiveCaption));
            this._grid.Styles.AddReplace("PressedColumn", new ViewStyle("PressedColumn", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "HeaderPanel", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Desktop, SystemColors.ControlLightLight));
            this._grid.Styles.AddReplace("FilterButton", new ViewStyle("FilterButton", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.ControlText));
            this._grid.Styles.AddReplace("ColumnFilterButton", new ViewStyle("ColumnFilterButton", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("GroupFooter", new ViewStyle("GroupFooter", "GridView", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseFont | StyleOptions.UseForeColor) 
                | StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.ControlText));
            this._grid.Styles.AddReplace("DefaultDesCell", new ViewStyle("DefaultDesCell", "", new Font("Tahoma", 8.25F), "", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("SelectedRow", new ViewStyle("SelectedRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.White, SystemColors.WindowText));
            this._grid.Styles.AddReplace("GroupButton", new ViewStyle("GroupButton", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Control, SystemColors.WindowText));
            this._grid.Styles.AddReplace("TargetHeaderLvl", new ViewStyle("TargetHeaderLvl", "", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseFont))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(173, 193, 231), SystemColors.WindowText));
            this._grid.Styles.AddReplace("FocusedCell", new ViewStyle("FocusedCell", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("DetailTip", new ViewStyle("DetailTip", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Info, SystemColors.InfoText));
            this._grid.Styles.AddReplace("SelectedHeaderLvl", new ViewStyle("SelectedHeaderLvl", "", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "Header", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseFont))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(201, 210, 241), SystemColors.WindowText));
            this._grid.Styles.AddReplace("TargetOutline", new ViewStyle("TargetOutline", "", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "TargetHeader", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, Color.FromArgb(173, 193, 231), SystemColors.InactiveCaption));
            this._grid.Styles.AddReplace("FocusedGroup", new ViewStyle("FocusedGroup", "GridView", new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))), "GroupRow", ((StyleOptions)(((StyleOptions.StyleEnabled | StyleOptions.UseBackColor) | StyleOptions.UseForeColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.ScrollBar, SystemColors.Window));
            this._grid.Styles.AddReplace("FocusedRow", new ViewStyle("FocusedRow", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("FooterPanel", new ViewStyle("FooterPanel", "GridView", new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), "Base", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Default, null, SystemColors.Window, SystemColors.WindowText));
            this._grid.Styles.AddReplace("FilterPanel", new ViewStyle("FilterPanel", "PowerGridViewInternal", new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)((StyleOptions.StyleEnabled | StyleOptions.UseBackColor | StyleOptions.UseDrawEndEllipsis | StyleOptions.UseDrawFocusRect | StyleOptions.UseFont | StyleOptions.UseForeColor | StyleOptions.UseHorzAlignment | StyleOptions.UseImage | StyleOptions.UseVertAlignment | StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Near, DevExpress.Utils.VertAlignment.Center, null, SystemColors.ControlDark, SystemColors.ControlLightLight));
            this._grid.TabIndex = 0;
            this._grid.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Runtime;
            this._grid.Resize += new EventHandler(this._grid_Resize);
            this._grid.MouseUp += new MouseEventHandler(this._grid_MouseUp);
            this._grid.MouseMove += new MouseEventHandler(this._grid_MouseMove);
            this._grid.MouseLeave += new EventHandler(this._grid_MouseLeave);
            this._grid.PreMouseDown += new PowerGridPreMouseEventHandler(this._grid_PreMouseDown);
            this._grid.PostKeyPress += new KeyPressEventHandler(_grid_PostKeyPress);
            this._grid.PreResize += new EventHandler(this._grid_PreResize);
            // 
            // _persistentRepository
            // 
            this._persistentRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemTextEdit,
            this._repositoryItemCheckEdit,
            this._repositoryItemComboBox,
            this._repositoryItemSpinEdit});
            // 
            // _repositoryItemTextEdit
            // 
            this._repositoryItemTextEdit.Properties.AllowFocused = false;
            this._repositoryItemTextEdit.Properties.AutoHeight = false;
            this._repositoryItemTextEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            this._repositoryItemTextEdit.Name = "_repositoryItemTextEdit";
            // 
            // _repositoryItemCheckEdit
            // 
            this._repositoryItemCheckEdit.Properties.AllowFocused = false;
            this._repositoryItemCheckEdit.Properties.AllowGrayed = true;
            this._repositoryItemCheckEdit.Properties.AutoHeight = false;
            this._repositoryItemCheckEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            this._repositoryItemCheckEdit.Properties.CheckAlign = CheckAlignStyles.Center;
            this._repositoryItemCheckEdit.Properties.FullFocusRect = false;
            this._repositoryItemCheckEdit.Name = "_repositoryItemCheckEdit";
            // 
            // _repositoryItemComboBox
            // 
            this._repositoryItemComboBox.Properties.AllowFocused = false;
            this._repositoryItemComboBox.Properties.AutoHeight = false;
            this._repositoryItemComboBox.Properties.BorderStyle = BorderStyles.NoBorder;
            this._repositoryItemComboBox.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton("", false, ButtonPredefines.Combo, null, -1, HorizontalAlignment.Center, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), SystemColors.WindowText, Color.Empty, Keys.None, BorderStyles.HotFlat));
            this._repositoryItemComboBox.Properties.ButtonsBorderStyle = BorderStyles.HotFlat;
            this._repositoryItemComboBox.Name = "_repositoryItemComboBox";
            this._repositoryItemComboBox.Properties.UseCtrlScroll = true;
            this._repositoryItemComboBox.Leave += new EventHandler(this._repositoryItemComboBox_Leave);
            // 
            // _repositoryItemSpinEdit
            // 
            this._repositoryItemSpinEdit.Properties.AllowFocused = false;
            this._repositoryItemSpinEdit.Properties.AutoHeight = false;
            this._repositoryItemSpinEdit.Properties.BorderStyle = BorderStyles.NoBorder;
            this._repositoryItemSpinEdit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton("", false, ButtonPredefines.SpinUp, null, -1, HorizontalAlignment.Center, new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))), SystemColors.WindowText, Color.Empty, Keys.None, BorderStyles.HotFlat));
            this._repositoryItemSpinEdit.Properties.ButtonsBorderStyle = BorderStyles.HotFlat;
            this._repositoryItemSpinEdit.Name = "_repositoryItemSpinEdit";
            this._repositoryItemSpinEdit.Properties.UseCtrlIncrement = true;
            // 
            // _gridView
            // 
            this._gridView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(19306769));
            this._gridView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.NoBorder;
            this._gridView.ColumnPanelRowHeight = GROUP_ROW_EDITOR_WIDTH;
            this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemIDCol,
            this._itemCategoryCol,
            this._itemSelectorCol,
            this._itemCatSelCol,
            this._itemDescriptionCol,
            this._itemActivityCol,
            this._itemTotalRowCol,
            this._itemSort1Col});
            this._gridView.DefaultEdit = this._repositoryItemTextEdit;
            this._gridView.GroupFormat = "{1}";
            this._gridView.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridSummaryItem(DevExpress.XtraGrid.SummaryItemType.Sum, "", null, "{0:c2}")});
            this._gridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this._gridView.Name = "_gridView";
            this._gridView.SelectionAnchorRowHandle = -999999;
            this._gridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this._gridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            this._gridView.VertScrollTipFieldName = null;
            this._gridView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8196));
            this._gridView.ViewStyles.AddReplace("HideSelectionRow", "Row");
            this._gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._gridView_FocusedRowChanged);
            this._gridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this._gridView_CustomDrawCell);
            this._gridView.KeyDown += new KeyEventHandler(this._gridView_KeyDown);
            this._gridView.InvalidValueException += new DevExpress.XtraGrid.Views.Base.InvalidValueExceptionEventHandler(this._grid_InvalidValue);
            this._gridView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(this._gridView_CustomDrawColumnHeader);
            this._gridView.DataManagerReset += new EventHandler(this._gridView_DataManagerReset);
            this._gridView.CustomDrawRowFooterCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this._gridView_CustomDrawRowFooterCell);
            this._gridView.StartSorting += new EventHandler(this._gridView_StartSorting);
            this._gridView.EndSorting += new EventHandler(this._gridView_EndSorting);
            this._gridView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler(this._gridView_CustomDrawGroupRow);
            this._gridView.MouseWheel += new MouseEventHandler(this._gridView_MouseWheel);
            this._gridView.ValidatingEditor += new DevExpress.XtraGrid.Views.Base.ValidatingEditorEventHandler(this._gridView_ValidatingEditor);
            this._gridView.GroupRowCollapsing += new RowAllowEventHandler(_gridView_GroupRowCollapsing);
            this._gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._gridView_FocusedColumnChanged);
            this._gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this._gridView_CustomRowCellEdit);
            this._gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this._gridView_ShowingEditor);
            this._gridView.MouseMove += new MouseEventHandler(this._gridView_MouseMove);
            this._gridView.EndGrouping += new EventHandler(this._gridView_EndGrouping);
            this._gridView.HiddenEditor += new EventHandler(this._gridView_HiddenEditor);
            this._gridView.CustomDrawRowFooter += new DevExpress.XtraGrid.Views.Base.RowCustomDrawEventHandler(this._gridView_CustomDrawRowFooter);
            // 
            // _itemIDCol
            // 
            this._itemIDCol.Caption = "ID";
            this._itemIDCol.FieldName = "ID";
            this._itemIDCol.Name = "_itemIDCol";
            this._itemIDCol.Options = DevExpress.XtraGrid.Columns.ColumnOptions.None;
            // 
            // _itemCategoryCol
            // 
            this._itemCategoryCol.Caption = "Category";
            this._itemCategoryCol.FieldName = "Category";
            this._itemCategoryCol.Name = "_itemCategoryCol";
            this._itemCategoryCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(176));
            this._itemCategoryCol.Width = 160;
            // 
            // _itemSelectorCol
            // 
            this._itemSelectorCol.Caption = "Selector";
            this._itemSelectorCol.FieldName = "Selector";
            this._itemSelectorCol.Name = "_itemSelectorCol";
            this._itemSelectorCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(176));
            // 
            // _itemCatSelCol
            // 
            this._itemCatSelCol.Caption = "Cat/Sel";
            this._itemCatSelCol.FieldName = "CatSel";
            this._itemCatSelCol.Name = "_itemCatSelCol";
            this._itemCatSelCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(145));
            this._itemCatSelCol.Width = 0;
            this._itemCatSelCol.VisibleIndex = -1;
            // 
            // _itemDescriptionCol
            // 
            this._itemDescriptionCol.Caption = "Description";
            this._itemDescriptionCol.FieldName = "Description";
            this._itemDescriptionCol.Name = "_itemDescriptionCol";
            this._itemDescriptionCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(145));
            this._itemDescriptionCol.VisibleIndex = 1;
            this._itemDescriptionCol.Width = 220;
            // 
            // _itemActivityCol
            // 
            this._itemActivityCol.Caption = "Act";
            this._itemActivityCol.FieldName = "Activity";
            this._itemActivityCol.Name = "_itemActivityCol";
            this._itemActivityCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(149));
            this._itemActivityCol.Width = 0;
            // 
            // _itemTotalRowCol
            // 
            this._itemTotalRowCol.Caption = "TotalRow";
            this._itemTotalRowCol.FieldName = "TotalRow";
            this._itemTotalRowCol.Name = "_itemTotalRowCol";
            this._itemTotalRowCol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(21));
            // 
            // _itemSort1Col
            // 
            this._itemSort1Col.Name = "_itemSort1Col";
            this._itemSort1Col.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(21));
            // 
            // _images
            // 
            this._images.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
            this._images.ImageSize = new System.Drawing.Size(24, 24);
            this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
            this._images.TransparentColor = System.Drawing.Color.Fuchsia;
            // 
            // _roomScrollerTimer
            // 
            this._roomScrollerTimer.Interval = 500;
            // 
            // _horzScrollBar
            // 
            this._horzScrollBar.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right)));
            this._horzScrollBar.Location = new System.Drawing.Point(GROUP_ROW_EDITOR_WIDTH, 444);
            this._horzScrollBar.Name = "_horzScrollBar";
            this._horzScrollBar.Size = new System.Drawing.Size(384, 16);
            this._horzScrollBar.TabIndex = 1;
            // 
            // BaseGridControl
            // 
            this.Controls.Add(this._horzScrollBar);
            this.Controls.Add(this._grid);
            this.Name = "BaseGridControl";
            this.Size = new System.Drawing.Size(400, 460);
            this.SystemColorsChanged += new EventHandler(this.PowerGridControl_SystemColorsChanged);
            this.Leave += new EventHandler(this.BaseGridControl_Leave);
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemSpinEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
